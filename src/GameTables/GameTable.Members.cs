/*
 * Builds the poker table page in code and keeps it in step with the server. The constructor makes
 * the grid and adds the chips, action panels, menus, popups and seat labels, then subscribes to
 * the app's table replies. Each reply goes through OnTableReply, which drops other tables'
 * messages, lets OnPopupTableReply update the popup data, and then updates the pots, bet stacks,
 * turn panels and tournament popups. Player actions and popup commands go back to the server as
 * tab-separated lines through SendToServer. CloseTable calls Dispose, which ends every message
 * subscription of the page, so no replies reach it once it is closed.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.GameTables;
using MisaZa.Views.Cashier;
using MisaZa.Views.CommanPages;
using MisaZa.Views.GameTables.SubViews;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables
{
    /// <summary>
    /// The game table page: its fields, its constructor and the handlers that take the server's table messages to the
    /// table's views and the player's actions and the sub-views' commands back to the server.
    /// </summary>
    public partial class GameTable : ContentPage, IDisposable
    {
        #region Fields
        /// <summary>
        /// Two rows split the height 3:1; most views span both rows, so they lie over the whole
        /// page.
        /// </summary>
        Grid MainGridLayout;
        TapGestureRecognizer SponserLogoRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer ChatIconRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer SloderIconRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer IconslideUpSettingsRecognizer = new TapGestureRecognizer();
        Image SponserLogo, IconChat, imgSlider, IconslideUpSettings;
        Image EmojiMover1, EmojiMover2, EmojiMover3, EmojiMover4, EmojiMover5, EmojiMover6, EmojiMover7, EmojiMover8, EmojiMover9, EmojiMover10;
        Image DealCards1, DealCards2, DealCards3, DealCards4, DealCards5, DealCards6, DealCards7, DealCards8, DealCards9, DealCards10;
        IValueConverter SetTableSponserLogo = new ProfileImageFromURL();
        bool IsOmahaTable5, IsOmahaTable6, IsOmahaTable7, IsReleaseMemory, IsTourney;
        GameTablesViewModel objGameTablesViewModel;

        CSTActionButtons PlayerActionButton;
        CSTBetActionButtons PlayerBETActionButton;
        CSTRaiseActionButtons PlayerRAISEActionButton;
        CSTPrePlayButton PlayerPrePlayButton;
        CSTActionControl ActionControl;
        CSTGameTableBetBarControl BetBar;

        TablePanelView slideUp, ChatPanel, SliderPanel;
        Image ImgCloseMenu, ImgCloseChat, ImgCloseSlider;

        CloseGameTableView objCloseGameTableView;
        TournamentWinnerView objTournamentWinnerView;
        TourneyAddOnRebuyView objTourneyAddOnRebuyView;
        TourneyDealDetailsView objTourneyDealDetailsView;

        /// <summary>
        /// Pot index to amount from the last ROUNDEND; it is filled only when there is more than
        /// one pot, and index 0 repeats the main pot.
        /// </summary>
        Dictionary<int, double> sidePotArray = new Dictionary<int, double>();
        /// <summary>
        /// Main pot of the last ROUNDEND; reset to 0 at HANDSTART.
        /// </summary>
        double ObjMainPot;
        CSTPlayerChip MainPot, SidePot1, SidePot2, SidePot3, SidePot4, SidePot5, SidePot6, SidePot7, SidePot8, SidePot9;
        CSTPlayerChip PlayerChip1, PlayerChip2, PlayerChip3, PlayerChip4, PlayerChip5, PlayerChip6, PlayerChip7, PlayerChip8, PlayerChip9, PlayerChip10;
        /// <summary>
        /// Occupied seat numbers from the last SEATS message, in the order the message lists them.
        /// </summary>
        List<int> PlayerPositionArray = new List<int>();
        /// <summary>
        /// Seat number 1..10 to its offset from the table's centre; filled by AddChips and read by
        /// the seat labels and emoji movers.
        /// </summary>
        Dictionary<int, PlayerChipCoOrdinates> PlayerChipCoordinate = new Dictionary<int, PlayerChipCoOrdinates>();
        /// <summary>
        /// The last TURN message, kept whole.
        /// </summary>
        string[] TempArryForBetbarchange;
        /// <summary>
        /// TURN field 5, passed to the action buttons.
        /// </summary>
        double btnRaiseValue;
        /// <summary>
        /// Amount a BET or RAISE sends; OnTurn sets it from the turn's values, and each move of the
        /// bet bar then replaces it.
        /// </summary>
        double BetActionvalue;
        #endregion

        /// <summary>The table this page shows.</summary>
        public string TableId => objGameTablesViewModel.TableId;

        /// <summary>
        /// Order matters here: AddChips fills PlayerChipCoordinate and AddPanelsAndSubViews makes
        /// the Game Options panel, and AddSeatsAndPopupOpeners reads both. The subscriptions come
        /// last, so no reply arrives before the views exist. An exception is only logged, so the
        /// page can open partly built.
        /// </summary>
        public GameTable(string TableId)
        {
            try
            {
                objGameTablesViewModel = new GameTablesViewModel { TableId = TableId };
                BindingContext = objGameTablesViewModel;
                BackgroundColor = Color.FromHex("#040615");
                MainGridLayout = new Grid { RowSpacing = 0 };
                // 75* and 25* with no row spacing split the height 3:1, e.g. 600 gives rows of 450
                // and 150.
                MainGridLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(75, GridUnitType.Star) });
                MainGridLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25, GridUnitType.Star) });
                Content = MainGridLayout;

                ChatAndMenuIcon();
                EmojiMover();
                DealCards();
                AddChips();
                AddBetActionButtons();
                AddRaiseActionButtons();
                AddActionButtons();
                AddPanelsAndSubViews();
                AddSeatsAndPopupOpeners();
                SetTableTheme();
                // Every table page gets every GameTableReply; OnTableReply keeps only the ones for
                // this table.
                MessagingCenter.Subscribe<App, string[]>(this, "GameTableReply", (sender, f) => OnTableReply(f));
                MessagingCenter.Subscribe<App>(this, "ChangeTableTheme", sender => SetTableTheme());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-GameTable " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the chosen theme: the table design behind the table, the card back on the dealing cards.
        /// </summary>
        void SetTableTheme()
        {
            try
            {
                // Runs once at construction and again on each ChangeTableTheme message, so a theme
                // change also reaches tables that are already open.
                BackgroundImageSource = SettingsImplementationChanges.TABLENAME;
                objGameTablesViewModel.TableDealCard = SettingsImplementationChanges.BACKCARDNAME;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-SetTableTheme " + ex.Message);
            }
        }

        /// <summary>
        /// The pots in the middle and a bet stack for each seat; seat slots lie around the table.
        /// </summary>
        void AddChips()
        {
            // The first ten chips are the main pot and nine side pots, the last ten one bet stack
            // per seat; all of them span both rows.
            var chips = new List<CSTPlayerChip>();
            for (int i = 0; i < 20; i++)
            {
                var chip = new CSTPlayerChip();
                Grid.SetRow(chip, 0);
                Grid.SetRowSpan(chip, 2);
                MainGridLayout.Children.Add(chip);
                chips.Add(chip);
            }
            MainPot = chips[0];
            SidePot1 = chips[1]; SidePot2 = chips[2]; SidePot3 = chips[3]; SidePot4 = chips[4]; SidePot5 = chips[5];
            SidePot6 = chips[6]; SidePot7 = chips[7]; SidePot8 = chips[8]; SidePot9 = chips[9];
            PlayerChip1 = chips[10]; PlayerChip2 = chips[11]; PlayerChip3 = chips[12]; PlayerChip4 = chips[13]; PlayerChip5 = chips[14];
            PlayerChip6 = chips[15]; PlayerChip7 = chips[16]; PlayerChip8 = chips[17]; PlayerChip9 = chips[18]; PlayerChip10 = chips[19];
            for (int i = 0; i < 10; i++)
            {
                // Pots lie in a row 30 units apart around the centre: with scale 1, i = 1 gives
                // -105 and i = 9 gives 135. The main pot sits 40 up and the side pots 10 up.
                chips[i].DefaultX = Math.Round(App.DisplayScaleX * (i - 4.5) * 30, 1);
                chips[i].DefaultY = Math.Round(App.DisplayScaleY * (i == 0 ? -40 : -10), 1);
                // Seats go round an ellipse of radii 110 and 140, a tenth of a turn apart,
                // starting straight below the centre: seat 1 at (0, 140), seat 3 (0.4π) at about
                // (104.6, 43.3), seat 6 (π) at (0, -140). All values are scaled and rounded to one
                // decimal.
                double angle = Math.PI * 2 * i / 10;
                PlayerChipCoordinate[i + 1] = new PlayerChipCoOrdinates
                {
                    X = Math.Round(App.DisplayScaleX * 110 * Math.Sin(angle), 1),
                    Y = Math.Round(App.DisplayScaleY * 140 * Math.Cos(angle), 1)
                };
            }
            // Overrides the row spread so the main pot sits on the centre line.
            MainPot.DefaultX = 0;
        }

        /// <summary>
        /// The bottom menu, the chat and slider panels (header and close only) and the four table popups, all hidden.
        /// </summary>
        void AddPanelsAndSubViews()
        {
            // The panels start 60 tall; AddSeatsAndPopupOpeners later raises the menu to 110 when
            // it adds the openers.
            slideUp = new TablePanelView("Game Options") { VerticalOptions = LayoutOptions.End, HeightRequest = 60 };
            ChatPanel = new TablePanelView("Chat") { VerticalOptions = LayoutOptions.End, HeightRequest = 60 };
            SliderPanel = new TablePanelView("Slider Panel") { VerticalOptions = LayoutOptions.Start, HeightRequest = 60 };
            ImgCloseMenu = slideUp.ImgClosePanel;
            ImgCloseChat = ChatPanel.ImgClosePanel;
            ImgCloseSlider = SliderPanel.ImgClosePanel;

            // All four popups start hidden; OnTableReply shows them, or the disconnect path for
            // the close view.
            objCloseGameTableView = new CloseGameTableView { IsVisible = false };
            objTournamentWinnerView = new TournamentWinnerView { IsVisible = false };
            objTourneyAddOnRebuyView = new TourneyAddOnRebuyView { IsVisible = false };
            objTourneyDealDetailsView = new TourneyDealDetailsView { IsVisible = false };
            // The winner view is given no command handler here; the other three send their
            // commands to OnPopupCommand.
            objCloseGameTableView.PopupCommand += OnPopupCommand;
            objTourneyAddOnRebuyView.PopupCommand += OnPopupCommand;
            objTourneyDealDetailsView.PopupCommand += OnPopupCommand;

            // Children added later draw above earlier ones, so the popups lie over the panels and
            // the close view lies over everything in this list.
            foreach (View view in new View[] { slideUp, ChatPanel, SliderPanel, objTourneyAddOnRebuyView, objTourneyDealDetailsView, objTournamentWinnerView, objCloseGameTableView })
            {
                Grid.SetRow(view, 0);
                Grid.SetRowSpan(view, 2);
                MainGridLayout.Children.Add(view);
            }
        }

        #region Icons and panels
        /// <summary>
        /// Opens the sponsor's page.
        /// </summary>
        void OnSponserLogoTapped()
        {
            try
            {
                // The URL comes from TABLEINFO field 8; PushAsync is not awaited, so only a
                // synchronous error reaches the catch.
                PopupNavigation.Instance.PushAsync(new ProfileWebView(objGameTablesViewModel.SponserURL));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnSponserLogoTapped " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the chat panel.
        /// </summary>
        void OnChatPopupClick()
        {
            try
            {
                ChatPanel.IsVisible = true;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnChatPopupClick " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the side slider panel, or closes it when open.
        /// </summary>
        void SliderOpenClose()
        {
            try
            {
                SliderPanel.IsVisible = !SliderPanel.IsVisible;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-SliderOpenClose " + ex.Message);
            }
        }

        /// <summary>
        /// Slides the bottom menu up (true) or down (false).
        /// </summary>
        void ShowBottomMenuAnimation(bool IsShow)
        {
            try
            {
                // Only sets visibility; OnTurn and OpenPopup call it with false so the menu does
                // not cover the action panels or a popup.
                slideUp.IsVisible = IsShow;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-ShowBottomMenuAnimation " + ex.Message);
            }
        }

        /// <summary>
        /// Plays a table sound of the sound list ("POT", "YOURTURN", ...) unless the sound settings have it off.
        /// </summary>
        void PlayGameTableSound(string SoundName)
        {
            try
            {
                // The sound's name goes to the settings check, so muting is decided name by name.
                if (!SettingsImplementationChanges.IsSoundOff(SoundName))
                    AnimationCLS.PlayGameSoundEffect(SoundName);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-PlayGameTableSound " + ex.Message);
            }
        }
        #endregion

        #region Player actions
        /// <summary>
        /// Sends the player's action to the server: Fold, Check, Call, or Bet / Raise with the bet bar's amount.
        /// </summary>
        void OnButtonClickEvent(string ActionType, double ActionValue)
        {
            try
            {
                // Case is folded first, so "Call" and "CALL" both pass; any other action returns
                // without sending.
                string action = ActionType.ToUpperInvariant();
                if (action != "FOLD" && action != "CHECK" && action != "CALL" && action != "BET" && action != "RAISE")
                    return;
                // Only BET and RAISE carry an amount, taken from BetActionvalue; the others send
                // 0. Invariant culture keeps the decimal point, e.g. 12.5 goes as "12.5" whatever
                // the device's locale.
                double amount = action == "BET" || action == "RAISE" ? BetActionvalue : 0;
                SendToServer("TABLEACTION\t" + TableId + "\t" + action + "\t" + amount.ToString(CultureInfo.InvariantCulture));
                // The panels hide and the bet bar resets right after sending, so the buttons stay
                // hidden until the next TURN shows them again.
                HideActionPanels();
                PlayGameTableSound("ENDTURN");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnButtonClickEvent " + ex.Message);
            }
        }

        /// <summary>
        /// The bet and raise panels' actions.
        /// </summary>
        void OnButtonClickEventNew(string ActionType, double ActionValue)
        {
            // The bet/raise panels and the action strip both end in OnButtonClickEvent, so the
            // action check and the message format sit in one place.
            OnButtonClickEvent(ActionType, ActionValue);
        }

        /// <summary>
        /// The action control strip's actions.
        /// </summary>
        void ActionControl_OnButtonClickEvent(string ActionType, double ActionValue)
        {
            OnButtonClickEvent(ActionType, ActionValue);
        }

        /// <summary>
        /// Keeps the bet bar's amount as the amount a bet or raise sends.
        /// </summary>
        void BetBar_OnBetbarValueChange(string Action, float Value)
        {
            try
            {
                // Rounds to two decimals, e.g. 3.14159 gives 3.14, and shows the same amount on
                // the bet and raise buttons.
                BetActionvalue = Math.Round(Value, 2);
                PlayerBETActionButton.SetAmount(BetActionvalue);
                PlayerRAISEActionButton.SetAmount(BetActionvalue);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-BetBar_OnBetbarValueChange " + ex.Message);
            }
        }

        void HideActionPanels()
        {
            PlayerActionButton.IsVisible = false;
            PlayerBETActionButton.IsVisible = false;
            PlayerRAISEActionButton.IsVisible = false;
            BetBar.IsVisible = false;
            // Clearing the keypad entries and resetting the bar lets the next turn start from that
            // turn's own values.
            BetBar.KeyPadValues.Clear();
            BetBar.ResetBetbar();
        }

        /// <summary>
        /// The player's turn: TURN, table, seat, action type, values, amount to call, pot, pre-flop (1/0), big blind,
        /// stake type, the player's chips.
        /// </summary>
        void OnTurn(string[] f)
        {
            // Fields: 3 action type, 4 comma list of values, 5 button amount, 6 to 10 the bet
            // bar's inputs.
            TempArryForBetbarchange = f;
            string actionType = f[3];
            btnRaiseValue = double.Parse(f[5], CultureInfo.InvariantCulture);
            var values = f[4].Split(',');
            // For "F,L,R" the second value is the starting amount, for every other type the first:
            // values "2,4" give 4 with "F,L,R" and 2 with "F,K,B".
            BetActionvalue = double.Parse(actionType == "F,L,R" ? values[1] : values[0], CultureInfo.InvariantCulture);
            ShowBottomMenuAnimation(false);
            PlayerActionButton.ShowActions(actionType, btnRaiseValue);
            PlayerActionButton.IsVisible = true;
            // The bet panel shows only for "F,K,B", the raise panel for any type ending in R, and
            // the bet bar for every type except "F,L".
            PlayerBETActionButton.IsVisible = actionType == "F,K,B";
            PlayerRAISEActionButton.IsVisible = actionType.EndsWith("R");
            PlayerBETActionButton.SetAmount(BetActionvalue);
            PlayerRAISEActionButton.SetAmount(BetActionvalue);
            BetBar.IsVisible = actionType != "F,L";
            // Field 7 counts as true only when it is exactly "1"; field 8 is parsed as a number,
            // and the rest go as text.
            BetBar.ChangeBetBarValues(actionType, f[4], f[6], f[7] == "1", double.Parse(f[8], CultureInfo.InvariantCulture), f[9], f[10]);
            PlayGameTableSound("YOURTURN");
        }
        #endregion

        #region Server messages
        /// <summary>
        /// Takes one table message of the server (or the loss of the connection) to the table's views.
        /// </summary>
        async void OnTableReply(string[] f)
        {
            try
            {
                // A disconnect carries no table id, so it is handled before the table check and
                // shows the close view on every open table.
                if (f[0] == "DISCONNECTED")
                {
                    objCloseGameTableView.IsVisible = true;
                    return;
                }
                // The id may be in field 1 or field 2: TABLEINFO has it in field 1 and the table
                // name in field 2, and a failed TABLEACTION has "FAIL" in field 1 and the id in
                // field 2. A message with fewer than three fields is dropped.
                if (f.Length < 3 || (f[1] != TableId && f[2] != TableId))
                    return;
                var vm = objGameTablesViewModel;
                // Runs first for every message, so the seats and IsMyHandRunning are already
                // current when the switch below runs.
                OnPopupTableReply(f);
                switch (f[0])
                {
                    case "JOINTABLE":
                        // Field 3 is this player's seat; it later decides whose TURN opens the
                        // panels and which seat opens the own profile.
                        vm.MySeatNo = int.Parse(f[3]);
                        break;
                    case "TABLEINFO":
                        // The name sets both the view model and the page title; field 6 of "1"
                        // marks a tournament table.
                        vm.TableName = Title = f[2];
                        vm.SmallBlind = double.Parse(f[3], CultureInfo.InvariantCulture);
                        vm.BigBlind = double.Parse(f[4], CultureInfo.InvariantCulture);
                        vm.StakeType = f[5];
                        vm.IsTourney = IsTourney = f[6] == "1";
                        vm.SponserLogo = f[7];
                        vm.SponserURL = f[8];
                        vm.TourneyName = f[9];
                        break;
                    case "SEATS":
                        // Only the seat number before the first ':' is kept, e.g.
                        // "2:p2:150,5:p5:90" gives [2, 5].
                        PlayerPositionArray = f[2].Split(',').Select(s => int.Parse(s.Split(':')[0])).ToList();
                        SetDeafultChipLocation();
                        break;
                    case "HANDSTART":
                        // Each hand starts clean: the panels are hidden and all pots and bet
                        // stacks are set to zero.
                        HideActionPanels();
                        ObjMainPot = 0;
                        sidePotArray.Clear();
                        foreach (var pot in new[] { MainPot, SidePot1, SidePot2, SidePot3, SidePot4, SidePot5, SidePot6, SidePot7, SidePot8, SidePot9 })
                            pot.PlayerChipValue = 0;
                        SetPlayerChipAmountZero();
                        PlayGameTableSound("CARDSHUFF");
                        break;
                    case "HOLECARDS":
                    case "BOARD":
                        PlayGameTableSound("DEALCARD");
                        break;
                    case "ACTION":
                        // Seats 1..10 pick PlayerChip1..10; a seat outside that range throws and
                        // is logged. Field 4 becomes that stack's value.
                        var chip = new[] { PlayerChip1, PlayerChip2, PlayerChip3, PlayerChip4, PlayerChip5, PlayerChip6, PlayerChip7, PlayerChip8, PlayerChip9, PlayerChip10 }[int.Parse(f[2]) - 1];
                        chip.PlayerChipValue = double.Parse(f[4], CultureInfo.InvariantCulture);
                        vm.IsPlayerChipsVisible = true;
                        // A non-fold action with field 5 of 0 plays ALLIN. Otherwise the action
                        // name is the sound's name, e.g. "CALL" with field 5 of "40" plays CALL.
                        PlayGameTableSound(f[3] != "FOLD" && double.Parse(f[5], CultureInfo.InvariantCulture) == 0 ? "ALLIN" : f[3]);
                        break;
                    case "TURN":
                        // Only the player's own turn opens the action panels.
                        if (int.Parse(f[2]) == vm.MySeatNo)
                            OnTurn(f);
                        break;
                    case "ROUNDEND":
                        // E.g. "100,40,15" sets the main pot to 100 and sidePotArray to {0:100,
                        // 1:40, 2:15}; "100" alone leaves sidePotArray empty.
                        var pots = f[2].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToList();
                        ObjMainPot = pots[0];
                        sidePotArray.Clear();
                        if (pots.Count > 1)
                            for (int i = 0; i < pots.Count; i++) sidePotArray[i] = pots[i];
                        // The chips are collected before the completion step runs; the await is
                        // inside the try, so a fault after it is still logged.
                        await CollectAllChipsToPot();
                        OnCompleteCollectAllChipsToPot(0, true);
                        break;
                    case "TABLEACTION":
                    case "REBUY":
                    case "ADDON":
                        // Only a FAIL reply shows anything, with field 3 as a short toast.
                        if (f[1] == "FAIL")
                            CustomToast.ShortMessage(f[3]);
                        break;
                    case "TOURNEYOFFER":
                        objTourneyAddOnRebuyView.IsVisible = true;
                        // Fields 2 to 11 fill the offer in order; the two flags are true only for
                        // "1".
                        objTourneyAddOnRebuyView.LoadTourneyAddonRebuyInfo(new TournamentRebuyAddOnData
                        {
                            HeaderText = f[2],
                            TotalTime = f[3],
                            IsTwiseRebuy = f[4] == "1",
                            IsDeactivateRebuy = f[5] == "1",
                            EligibleBalance = f[6],
                            RubuyCost = f[7],
                            ChipsToAdded = f[8],
                            TotalRebuys = f[9],
                            AddOnChips = f[10],
                            AddOnAmount = f[11]
                        });
                        break;
                    case "ICMDEAL":
                        // A declined deal shows nothing.
                        if (f[2] == "DECLINED")
                            break;
                        objTourneyDealDetailsView.IsVisible = true;
                        objTourneyDealDetailsView.LoadTourneyDealInfo(f[2], int.Parse(f[3]), int.Parse(f[4]));
                        break;
                    case "TOURNEYRESULT":
                        // The action panels are hidden before the result shows.
                        HideActionPanels();
                        objTournamentWinnerView.IsVisible = true;
                        objTournamentWinnerView.AddMessage(f[2], double.Parse(f[3], CultureInfo.InvariantCulture), f[4]);
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnTableReply " + ex.Message);
            }
        }

        /// <summary>
        /// A table popup's command: CLOSETABLE and EXITTABLE close the table, DEPOSIT goes to the cashier, EMOJI and the others go to the server.
        /// </summary>
        void OnPopupCommand(string[] Status)
        {
            try
            {
                // CLOSETABLE and EXITTABLE both leave the table; any command not named here goes
                // to the server as the command, a tab and the table id.
                switch (Status[0])
                {
                    case "CLOSETABLE":
                        CloseTable();
                        break;
                    case "DEPOSIT":
                        // Not awaited; the cashier opens as a modal page above the table.
                        Navigation.PushModalAsync(new NavigationPage(new CashierHomePage()));
                        break;
                    case "EXITTABLE":
                        CloseTable();
                        break;
                    case "EMOJI":
                        // Fields 1 to 3 of the command follow the table id unchanged.
                        SendToServer("EMOJI\t" + TableId + "\t" + Status[1] + "\t" + Status[2] + "\t" + Status[3]);
                        break;
                    default:
                        SendToServer(Status[0] + "\t" + TableId);
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnPopupCommand " + ex.Message);
            }
        }
        #endregion

        void SendToServer(string line)
        {
            // Each command is one line, ended by the newline added here.
            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(line + "\n");
        }

        /// <summary>
        /// Leaves the table and closes the page.
        /// </summary>
        public async void CloseTable()
        {
            try
            {
                // The server is told only while the socket is connected; the local close goes on
                // either way.
                if (App.objMainUserViewModel.objAsyncSocketClient.IsConnected)
                    SendToServer("EXITTABLE\t" + TableId);
                MultiGameTable.Current?.OpenTableIds.Remove(TableId);
                // Dispose runs before the pop, so no reply reaches the page while it is leaving.
                Dispose();
                // The page is popped only if it is on the modal stack.
                if (Navigation.ModalStack.Contains(this))
                    await Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-CloseTable " + ex.Message);
            }
        }

        /// <summary>
        /// Returning true stops the back key from leaving the page; the exit popup asks the player
        /// instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            OpenExitPopup();
            return true;
        }

        /// <summary>
        /// Stops the table's messages and timers; the table is no longer open.
        /// </summary>
        public void Dispose()
        {
            try
            {
                IsReleaseMemory = true;
                MessagingCenter.Unsubscribe<App, string[]>(this, "GameTableReply");
                MessagingCenter.Unsubscribe<App>(this, "ChangeTableTheme");
                // ShowEmoji and SetPlayerNoteColor are subscribed in AddSeatsAndPopupOpeners, so
                // all four of the page's subscriptions end here.
                MessagingCenter.Unsubscribe<App, string[]>(this, "ShowEmoji");
                MessagingCenter.Unsubscribe<App, string[]>(this, "SetPlayerNoteColor");
                // The rebuy view is closed, the bet bar disposed, and the table reported closed to
                // ModCommon and to MultiGameTable when one exists.
                objTourneyAddOnRebuyView.ClosePopup();
                BetBar.Dispose();
                ModCommon.IsGameTableOpen = false;
                MultiGameTable.Current?.TableClosed(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-Dispose " + ex.Message);
            }
        }
    }
}
