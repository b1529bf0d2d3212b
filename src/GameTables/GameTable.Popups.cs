/*
 * Adds the seat labels and the Game Options openers, and runs the popups they open.
 * OnPopupTableReply, called by OnTableReply for each of this table's messages, keeps the data the
 * popups need: buy-in and rake details, the seated players by seat, and whether the player's own
 * hand is running. Seat taps open a profile; menu taps open table info, exit, tournament info,
 * hand history or the hand replayer, each through OpenPopup, and the popups' commands go back to
 * OnPopupCommand. Emoji and note-colour messages from the app show at the seats.
 */
using MisaZa.UtilityClasses;
using MisaZa.ViewModels;
using MisaZa.ViewModels.GameTables;
using MisaZa.Views.CocossharpGameTable.POPUPPAGES;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables
{
    /// <summary>
    /// The table's popups: the openers in the Game Options menu and on the seats, and the emoji and note colour they send back.
    /// </summary>
    public partial class GameTable
    {
        Label Seat1, Seat2, Seat3, Seat4, Seat5, Seat6, Seat7, Seat8, Seat9, Seat10;
        Label ImgTableInfo, ImgExitTable, ImgTourneyInfo, ImgHandHistory, ImgHandReplayer;
        /// <summary>
        /// Seat labels by seat number minus 1.
        /// </summary>
        Label[] SeatLabels;
        /// <summary>
        /// Emoji images by seat number minus 1.
        /// </summary>
        Image[] EmojiMovers;
        /// <summary>Each occupied seat: e-mail (house players: their name), stack, user id.</summary>
        Dictionary<int, string[]> SeatPlayers = new Dictionary<int, string[]>();
        /// <summary>
        /// Set from TABLEINFO fields 10, 15 and 16; empty until then.
        /// </summary>
        string GameType = "", TourId = "", GameId = "";
        /// <summary>
        /// TABLEINFO fields 11 to 14.
        /// </summary>
        double MinBuyIn, MaxBuyIn, Rake, RakeCap;
        /// <summary>
        /// True from a HANDSTART where the player sits with chips; false once the player folds or
        /// the hand ends.
        /// </summary>
        bool IsMyHandRunning;

        /// <summary>
        /// Adds a name label for each seat and the popups' openers to the Game Options menu, and listens for emojis and note colours.
        /// </summary>
        void AddSeatsAndPopupOpeners()
        {
            // Reads PlayerChipCoordinate, so AddChips must have run before.
            SeatLabels = new Label[10];
            for (int i = 1; i <= 10; i++)
            {
                // A copy for each pass, so each tap handler keeps its own seat; the loop variable
                // itself would be shared by all the lambdas.
                int seat = i;
                // Labels sit 1.4 times as far out as the seat's chip offset, e.g. seat 1 at (0,
                // 196) with scale 1.
                var label = new Label
                {
                    IsVisible = false, TextColor = Color.White, FontSize = 12, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center,
                    TranslationX = Math.Round(PlayerChipCoordinate[i].X * 1.4, 1), TranslationY = Math.Round(PlayerChipCoordinate[i].Y * 1.4, 1)
                };
                AddTap(label, () => OnSeatTapped(seat));
                Grid.SetRow(label, 0);
                Grid.SetRowSpan(label, 2);
                MainGridLayout.Children.Add(label);
                SeatLabels[i - 1] = label;
            }
            Seat1 = SeatLabels[0]; Seat2 = SeatLabels[1]; Seat3 = SeatLabels[2]; Seat4 = SeatLabels[3]; Seat5 = SeatLabels[4];
            Seat6 = SeatLabels[5]; Seat7 = SeatLabels[6]; Seat8 = SeatLabels[7]; Seat9 = SeatLabels[8]; Seat10 = SeatLabels[9];
            // Copies the image references held now; EmojiMover ran earlier in the constructor, and
            // later changes to the fields would not reach the array.
            EmojiMovers = new[] { EmojiMover1, EmojiMover2, EmojiMover3, EmojiMover4, EmojiMover5, EmojiMover6, EmojiMover7, EmojiMover8, EmojiMover9, EmojiMover10 };

            ImgTableInfo = MenuOpener("Table Info", OnTableInfoTapped);
            ImgExitTable = MenuOpener("Exit", OpenExitPopup);
            ImgTourneyInfo = MenuOpener("Tournament Info", OnTourneyInfoTapped);
            // Shown only once TABLEINFO marks a tournament table.
            ImgTourneyInfo.IsVisible = false;
            ImgHandHistory = MenuOpener("Hand History", OnHandHistoryTapped);
            ImgHandReplayer = MenuOpener("Hand Replayer", () => OpenPopup(new SelectHandForVisualizer { BindingContext = new ViewHandListViewModel() }));
            var openers = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Spacing = 15 };
            foreach (var opener in new[] { ImgTableInfo, ImgExitTable, ImgTourneyInfo, ImgHandHistory, ImgHandReplayer })
                openers.Children.Add(opener);
            // The openers go in row 1 of the menu panel's Grid, and the panel grows from 60 to 110
            // to hold them.
            Grid.SetRow(openers, 1);
            ((Grid)slideUp.Content).Children.Add(openers);
            slideUp.HeightRequest = 110;

            // Both subscriptions end in Dispose; in the note message, field 0 is the seat and
            // field 1 the colour.
            MessagingCenter.Subscribe<App, string[]>(this, "ShowEmoji", (a, f) => ShowEmoji(f));
            MessagingCenter.Subscribe<App, string[]>(this, "SetPlayerNoteColor", (a, f) => SetSeatColor(int.Parse(f[0]), f[1]));
        }

        static void AddTap(View view, Action action)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => action();
            view.GestureRecognizers.Add(tap);
        }

        static Label MenuOpener(string text, Action action)
        {
            var label = new Label { Text = text, TextColor = Color.FromHex("#B9B9B9"), FontSize = 14 };
            AddTap(label, action);
            return label;
        }

        void OpenPopup(Rg.Plugins.Popup.Pages.PopupPage popup)
        {
            try
            {
                // The bottom menu closes first so it is not left open behind the popup; PushAsync
                // is not awaited.
                ShowBottomMenuAnimation(false);
                PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OpenPopup " + ex.Message);
            }
        }

        /// <summary>
        /// Text before the first '@'; text with no '@' comes back whole.
        /// </summary>
        static string NickName(string email) => email.Split('@')[0];

        /// <summary>
        /// The table's data the popups show, the seats and whether the player's hand is running.
        /// </summary>
        void OnPopupTableReply(string[] f)
        {
            int mySeat = objGameTablesViewModel.MySeatNo;
            switch (f[0])
            {
                case "TABLEINFO":
                    // A shorter TABLEINFO leaves these details unchanged.
                    if (f.Length < 17)
                        break;
                    GameType = f[10];
                    MinBuyIn = double.Parse(f[11], CultureInfo.InvariantCulture);
                    MaxBuyIn = double.Parse(f[12], CultureInfo.InvariantCulture);
                    Rake = double.Parse(f[13], CultureInfo.InvariantCulture);
                    RakeCap = double.Parse(f[14], CultureInfo.InvariantCulture);
                    TourId = f[15];
                    GameId = f[16];
                    // The same field 6 flag that OnTableReply reads as a tournament table.
                    ImgTourneyInfo.IsVisible = f[6] == "1";
                    break;
                case "SEATS":
                    // Entries are "seat:name:stack[:user id]", and with no user id the name takes
                    // its place: "2:p2:150:42" gives seat 2 → [p2, 150, 42]. Empty entries are
                    // skipped, and a seat listed twice throws in ToDictionary and is logged by
                    // OnTableReply.
                    SeatPlayers = f[2].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split(':'))
                        .ToDictionary(s => int.Parse(s[0]), s => new[] { s[1], s[2], s.Length > 3 ? s[3] : s[1] });
                    for (int i = 1; i <= 10; i++)
                    {
                        // Empty seats hide their label; occupied ones show the nickname in the
                        // note colour stored for that user id, or white when there is none.
                        SeatLabels[i - 1].IsVisible = SeatPlayers.ContainsKey(i);
                        if (!SeatPlayers.ContainsKey(i))
                            continue;
                        SeatLabels[i - 1].Text = NickName(SeatPlayers[i][0]);
                        SettingsImplementationChanges.ObjPlayerNote.TryGetValue(SeatPlayers[i][2], out var note);
                        SetSeatColor(i, note?.PlayerColorCode ?? "");
                    }
                    break;
                case "HANDSTART":
                    // Worked out at each HANDSTART from the last SEATS: the player's seat is
                    // occupied and its stack is above 0.
                    IsMyHandRunning = SeatPlayers.ContainsKey(mySeat) && double.Parse(SeatPlayers[mySeat][1], CultureInfo.InvariantCulture) > 0;
                    break;
                case "ACTION":
                    // Compared as text, e.g. seat 3 matches field "3".
                    if (f[2] == mySeat.ToString() && f[3] == "FOLD")
                        IsMyHandRunning = false;
                    break;
                case "HANDEND":
                    IsMyHandRunning = false;
                    break;
            }
        }

        /// <summary>
        /// The player's own seat opens the own profile, another player's seat that player's profile.
        /// </summary>
        void OnSeatTapped(int seat)
        {
            try
            {
                // An empty seat opens nothing.
                if (!SeatPlayers.TryGetValue(seat, out var player))
                    return;
                if (seat == objGameTablesViewModel.MySeatNo)
                {
                    // The own profile uses the logged-in user's id, another seat's profile the id
                    // from SEATS; both send their commands, such as EMOJI, to OnPopupCommand.
                    var own = new ShowOwnProfileData { PlayerName = NickName(player[0]), PlayerID = App.objMainUserViewModel.UserId, objEmoji = seat, IsPageOpen = true };
                    own.PopupCommand += OnPopupCommand;
                    OpenPopup(own);
                }
                else
                {
                    var other = new ShowOtherProfileData { PlayerName = NickName(player[0]), PlayerID = player[2], SeatNo = seat, ProfileURL = "", objEmoji = seat, IsPageOpen = true };
                    other.PopupCommand += OnPopupCommand;
                    OpenPopup(other);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnSeatTapped " + ex.Message);
            }
        }

        void OnTableInfoTapped()
        {
            var vm = objGameTablesViewModel;
            var info = new GameTableInfoPopup
            {
                tableid = TableId, TableName = vm.TableName, Min_Limit = MinBuyIn, Max_Limit = MaxBuyIn,
                Rake = Rake, RakeCap = RakeCap, ShowGameLimit = vm.StakeType, ShowGameType = GameType
            };
            // The popup removes itself when it calls back.
            info.OnPopupCallBack += (s, e) => PopupNavigation.Instance.RemovePageAsync(info);
            OpenPopup(info);
        }

        /// <summary>
        /// The exit question (also the back key's): Exit leaves the table.
        /// </summary>
        void OpenExitPopup()
        {
            // IsInGame tells the popup whether the player's hand is still running.
            var exit = new TableExitPopup { IsInGame = IsMyHandRunning, IsPageOpen = true };
            exit.PopupCommand += OnPopupCommand;
            OpenPopup(exit);
        }

        /// <summary>
        /// The tournament's info, with the player's place by chips at this table.
        /// </summary>
        void OnTourneyInfoTapped()
        {
            SeatPlayers.TryGetValue(objGameTablesViewModel.MySeatNo, out var me);
            double myChips = me == null ? 0 : double.Parse(me[1], CultureInfo.InvariantCulture);
            // Rank is 1 plus the number of seated players with more chips, so ties share a place:
            // stacks 800, 500, 300 (own) and 300 give rank 3. A player with no seat counts as 0
            // chips.
            int rank = 1 + SeatPlayers.Values.Count(p => double.Parse(p[1], CultureInfo.InvariantCulture) > myChips);
            OpenPopup(new TourneyInfo { TourneyId = TourId, MyRank = "Rank " + rank, IsPageOpen = true });
        }

        async void OnHandHistoryTapped()
        {
            try
            {
                // A TourId that is not a number gives 0, which marks the table as not a
                // tournament.
                int.TryParse(TourId, out int tournamentId);
                var vm = objGameTablesViewModel;
                // The history is awaited before the popup opens; the blinds read like "1/2", with
                // the decimal point kept whatever the locale.
                OpenPopup(new PlayerHandHistory
                {
                    objHandHistoryList = await GameTablePopupViewModel.GetTableHandHistory(TableId, tournamentId),
                    IsTourney = tournamentId != 0, Blinds = vm.SmallBlind.ToString(CultureInfo.InvariantCulture) + "/" + vm.BigBlind.ToString(CultureInfo.InvariantCulture),
                    HandGameId = GameId, TourneyId = tournamentId.ToString(), IsPageOpen = true
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnHandHistoryTapped " + ex.Message);
            }
        }

        /// <summary>
        /// EMOJI, tableId, fromSeat, toSeat, key, "ISOWNEMOJI" or "": shows the emoji at the target seat for a few seconds.
        /// </summary>
        void ShowEmoji(string[] f)
        {
            try
            {
                // Emojis for other tables, or for seats outside 1..10, are dropped.
                if (f[1] != TableId || !int.TryParse(f[3], out int seat) || seat < 1 || seat > 10)
                    return;
                // A sixth field of ISOWNEMOJI picks the own sprite set; a key missing from the
                // chosen set shows nothing.
                var emojis = f.Length > 5 && f[5] == "ISOWNEMOJI" ? AnimationCLS.objOwnEmojiSpriteBtn : AnimationCLS.objEmojiSpriteBtn;
                if (!emojis.TryGetValue(f[4], out string source))
                    return;
                // The source goes to the view model property named for the seat, e.g.
                // EmojiMoverSrc4 for seat 4.
                typeof(GameTablesViewModel).GetProperty("EmojiMoverSrc" + seat).SetValue(objGameTablesViewModel, source);
                var mover = EmojiMovers[seat - 1];
                // The emoji sits on the seat's chip position.
                mover.TranslationX = PlayerChipCoordinate[seat].X;
                mover.TranslationY = PlayerChipCoordinate[seat].Y;
                mover.IsVisible = true;
                // Returning false makes the 3-second timer fire only once.
                Device.StartTimer(TimeSpan.FromSeconds(3), () => { mover.IsVisible = false; return false; });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-ShowEmoji " + ex.Message);
            }
        }

        /// <summary>
        /// Colours a seat's name with the player's note colour ("" for none).
        /// </summary>
        void SetSeatColor(int seat, string color)
        {
            // Seats outside 1..10 are ignored; an empty colour sets the label back to white.
            if (seat >= 1 && seat <= 10)
                SeatLabels[seat - 1].TextColor = string.IsNullOrEmpty(color) ? Color.White : Color.FromHex(color);
        }
    }
}
