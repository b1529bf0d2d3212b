/*
 * Plays through the table screens on a simulated phone: helpers sign a player in, open one of
 * three tables by its lobby tab and row, wait for the player's turn and fold, and the tests then
 * tap controls and check button texts, chip piles, popups and the commands the fake server
 * received. Table commands are tab-separated lines such as TABLEACTION, table id, action and
 * amount; the tests use 101 for Mumbai, T3 for Omaha Hunt and T4 for Night Turbo. Tournament tests
 * reach the rebuy, add-on and deal offers by folding hands, and several change the server's data
 * before the step that reads it.
 */
using System;
using System.Linq;
using DLToolkit.Forms.Controls;
using MisaZa.UtilityClasses;
using MisaZa.Views.GameTables;
using MisaZa.Views.GameTables.SubViews;
using MisaZa.Views.Lobby;
using Xamarin.Forms;
using Xunit;

namespace MisaZa.Tests
{
    public class GameTableTests
    {
        /// <summary>A table as the user reaches it: the lobby's tab that lists it and its row there.</summary>
        internal static readonly (string tab, int row) Mumbai = ("lblGameLobby", 0), OmahaHunt = ("lblActiveTables", 0), NightTurbo = ("lblActiveTables", 1);

        /// <summary>Taps the table's row (its tab first, unless its list is on the screen) and waits until the player sits at it.</summary>
        internal static void Open(Phone phone, (string tab, int row) table)
        {
            // Tables on the game lobby tab are listed in TableList1, all others in
            // ActiveTableList.
            string list = table.tab == "lblGameLobby" ? "TableList1" : "ActiveTableList";
            // The tab is tapped only when its list is absent, so Open can be called again while
            // the list is already on screen.
            if (phone.Find<ListView>(list) == null)
                phone.Run("tap " + table.tab);
            // A FlowListView's rows are read from FlowItemsSource, any other list's from
            // ItemsSource as an IList; a null at any step leaves the count null, and null > row is
            // false, so the wait goes on until the wanted row exists.
            phone.Until(() => (phone.Find<ListView>(list) is FlowListView flow ? flow.FlowItemsSource : phone.Find<ListView>(list)?.ItemsSource as System.Collections.IList)?.Count > table.row);
            phone.Run("tap " + list + " " + table.row);
            // A visible Seat1 is taken as the player being seated; a table that is only watched
            // does not show it.
            phone.Until(() => phone.Page is GameTable && Shown(phone, "Seat1"));
        }

        /// <summary>A new phone, signed in and seated at the table.</summary>
        internal static Phone AtTable((string tab, int row) table, string email = "player1@misaza.test", string password = "secret1")
        {
            // The caller owns the returned Phone and disposes it, as every test here does with
            // using.
            var phone = new Phone();
            phone.SignIn(email, password);
            Open(phone, table);
            return phone;
        }

        /// <summary>
        /// A missing element counts as hidden, since null == true is false.
        /// </summary>
        static bool Shown(Phone phone, string name) => phone.Find<VisualElement>(name)?.IsVisible == true;

        /// <summary>
        /// Find is not null-checked, so a missing button fails the test with an exception rather
        /// than an assertion message.
        /// </summary>
        static string Button(Phone phone, string name) => phone.Find<CSTCustomButton>(name).ButtonText;

        static bool Sent(Phone phone, string line) => phone.Server.Received.Any(r => r.EndsWith(">" + line));

        /// <summary>Waits for the player's turn.</summary>
        static void Turn(Phone phone) => phone.Until(() => Shown(phone, "PlayerActionButton"));

        internal static void Fold(Phone phone, string tableId)
        {
            // Fold waits for the turn before tapping and returns only once the server has the FOLD
            // line with amount 0 for that table id.
            Turn(phone);
            phone.Run("tap btnFold");
            phone.Until(() => Sent(phone, "TABLEACTION\t" + tableId + "\tFOLD\t0"));
        }

        [Fact]
        public void JoiningATable_OpensTheTableWithItsIcons()
        {
            using (var phone = AtTable(Mumbai))
            {
                Assert.Equal("Mumbai", phone.Page.Title);
                Assert.True(Shown(phone, "IconChat") && Shown(phone, "imgSlider") && Shown(phone, "IconslideUpSettings") && Shown(phone, "SponserLogo"));
                // IsGameTableOpen is a shared static flag; ConnectionLost_TheTableCloses expects
                // it cleared after leaving.
                Assert.True(ModCommon.IsGameTableOpen);
                // tables[0] is Mumbai's table in the server data, and seated lists the emails of
                // its players.
                Assert.Contains("player1@misaza.test", phone.Server.Data.tables[0].seated);
            }
        }

        [Fact]
        public void JoinRefused_IsToldToTheLobby()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                string message = null;
                // MessagingCenter is static, so the subscription is made before the command goes
                // out and removed once the message came, keeping it from catching messages in
                // later tests.
                MessagingCenter.Subscribe<App, string>(this, "JoinTableFailed", (s, m) => message = m);
                // The JOINTABLE line goes straight over the socket with table 102 and a password
                // the server refuses, ending with a newline.
                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("JOINTABLE\t102\tking\n");
                phone.Until(() => message != null);
                MessagingCenter.Unsubscribe<App, string>(this, "JoinTableFailed");
                Assert.Equal("Wrong password.", message);
                // The refusal leaves the app on MainTabPage with no table opened.
                Assert.IsType<MainTabPage>(phone.Page);
            }
        }

        [Fact]
        public void SponsorLogo_OpensTheSponsorsPage()
        {
            using (var phone = AtTable(Mumbai))
            {
                // The logo's Source is filled in after the table opens, so the tap waits for it.
                phone.Until(() => phone.Find<Image>("SponserLogo").Source != null);
                phone.Run("tap SponserLogo");
                phone.Until(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.LastOrDefault() is MisaZa.Views.CommanPages.ProfileWebView);
                // The sponsor page opens in ProfileWebView, and the rendered screen naming
                // /app/sponsor.asp shows which address it loaded.
                phone.Until(() => DeviceStandIn.Screen.Render().Contains("/app/sponsor.asp"));
            }
        }

        [Fact]
        public void OwnRunningTourney_FromTheRunningTournaments_SeatsThePlayerWithHisChipsAndDealsHimIn()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                phone.Run("tap lblTourneyLobby");
                phone.Until(() => Shown(phone, "ActiveTourneyList"));
                phone.Run("tap ActiveTourneyList 0");
                phone.Run("tap ImgJoin");
                phone.Until(() => phone.Page is GameTable && phone.Page.Title == "Omaha Hunt 1");
                Turn(phone);
                Assert.Equal("player1", phone.Find<Label>("Seat1").Text);
                var table = phone.Server.Data.tournaments[1].tables[0];
                // stacks is indexed by the player's position in seated, so the two lists run in
                // parallel; 3400 is the stack the server holds for him at that table.
                Assert.Equal(3400, table.stacks[table.seated.IndexOf("player1@misaza.test")]);
            }
        }

        [Fact]
        public void RunningTourney_WithoutChipsThere_IsOnlyWatched_OptionsIconAsksToSitFirst()
        {
            using (var phone = new Phone())
            {
                phone.SignIn("player2@misaza.test", "secret2");
                phone.Run("tap lblTourneyLobby");
                phone.Until(() => Shown(phone, "ActiveTourneyList"));
                // The cancel tap comes before row 2 of TourneyList1 is picked, whose single table
                // is then opened.
                phone.Run("tap ImgCancel");
                phone.Run("tap TourneyList1 2");
                phone.Until(() => (phone.Find<ListView>("TableList")?.ItemsSource as System.Collections.IList)?.Count == 1);
                phone.Run("tap TableList 0");
                phone.Until(() => phone.Page is GameTable && phone.Page.Title == "Night Turbo 1");
                // Seat1 hidden means player2 only watches, and the options icon then shows a toast
                // instead of the menu.
                Assert.False(Shown(phone, "Seat1"));
                phone.Run("tap IconslideUpSettings");
                Assert.Equal("Please sit on table first.", Android.Widget.Toast.LastShown);
                Assert.False(Shown(phone, "slideUp"));
            }
        }

        [Fact]
        public void OptionsIcon_Seated_OpensTheBottomMenuOutsideTheTurn()
        {
            using (var phone = AtTable(Mumbai))
            {
                Turn(phone);
                phone.Run("tap IconslideUpSettings");
                // During the turn the options icon does nothing; the menu opens only after the
                // fold has ended the turn.
                Assert.False(Shown(phone, "slideUp"));
                Fold(phone, "101");
                phone.Run("tap IconslideUpSettings");
                Assert.True(Shown(phone, "slideUp"));
                phone.Run("tap ImgCloseMenu");
                Assert.False(Shown(phone, "slideUp"));
            }
        }

        [Fact]
        public void ChatAndSliderIcons_OpenAndClose()
        {
            using (var phone = AtTable(Mumbai))
            {
                phone.Run("tap IconChat");
                Assert.True(Shown(phone, "ChatPanel"));
                phone.Run("tap ImgCloseChat");
                Assert.False(Shown(phone, "ChatPanel"));
                phone.Run("tap imgSlider");
                Assert.True(Shown(phone, "SliderPanel"));
                phone.Run("tap imgSlider");
                // The slider icon toggles its panel, while the chat panel closes through its own
                // image.
                Assert.False(Shown(phone, "SliderPanel"));
            }
        }

        [Fact]
        public void Turn_RaisePreset_SendsTheRaise()
        {
            using (var phone = AtTable(Mumbai))
            {
                Turn(phone);
                Assert.Equal("Call 10", Button(phone, "btnCall"));
                phone.Run("tap btnRaise3X");
                // The preset writes the amount into btnRaise's text, and the RAISE line carries
                // that same 70.
                Assert.Equal("Raise 70", Button(phone, "btnRaise"));
                phone.Run("tap btnRaise");
                phone.Until(() => Sent(phone, "TABLEACTION\t101\tRAISE\t70"));
            }
        }

        [Fact]
        public void Turn_Keypad_DigitsPointAndBackspace()
        {
            using (var phone = AtTable(Mumbai))
            {
                Turn(phone);
                phone.Run("tap IconKeyPad");
                foreach (var key in new[] { "Img1Button", "Img5Button", "Img0Button", "ImgDotButton", "Img5Button" })
                    phone.Run("tap " + key);
                // Keys build the amount as text: 1, 5, 0, point, 5 give 150.5, and the cancel key
                // removes one character, leaving 150, which is the amount sent.
                Assert.Equal("Raise 150.5", Button(phone, "btnRaise"));
                phone.Run("tap ImgCancelNumberButton");
                Assert.Equal("Raise 150", Button(phone, "btnRaise"));
                phone.Run("tap btnRaise");
                phone.Until(() => Sent(phone, "TABLEACTION\t101\tRAISE\t150"));
            }
        }

        [Fact]
        public void Turn_SliderPlusMinusAndQuickBets_StayInTheLegalRange()
        {
            using (var phone = AtTable(Mumbai))
            {
                Turn(phone);
                // From the starting amount, minus gives 40 and plus 60, so one step is 20; btnPre1
                // sets 2000, which plus cannot pass, btnPre4 goes back to 60, and a typed 555 is
                // taken as it is.
                phone.Run("tap MinusButton");
                Assert.Equal("Raise 40", Button(phone, "btnRaise"));
                phone.Run("tap PlusButton");
                Assert.Equal("Raise 60", Button(phone, "btnRaise"));
                phone.Run("tap btnPre1");
                Assert.Equal("Raise 2000", Button(phone, "btnRaise"));
                phone.Run("tap PlusButton");
                Assert.Equal("Raise 2000", Button(phone, "btnRaise"));
                phone.Run("tap btnPre4");
                Assert.Equal("Raise 60", Button(phone, "btnRaise"));
                phone.Run("type betbar 555");
                Assert.Equal("Raise 555", Button(phone, "btnRaise"));
                phone.Run("tap btnRaise");
                phone.Until(() => Sent(phone, "TABLEACTION\t101\tRAISE\t555"));
            }
        }

        [Fact]
        public void EndOfRound_ChipsGoToThePot_ThenPotPresetsBetAndCheck()
        {
            using (var phone = AtTable(Mumbai))
            {
                Turn(phone);
                phone.Run("tap btnCall");
                // Calling ends the round: the bets move to MainPot, leaving PlayerChip1 at 0.
                phone.Until(() => phone.Find<CSTPlayerChip>("MainPot").PlayerChipValue == 40);
                Assert.Equal(0, phone.Find<CSTPlayerChip>("PlayerChip1").PlayerChipValue);
                phone.Until(() => Shown(phone, "PlayerBETActionButton"));
                // With 40 in the pot the presets give 20, 30 and 40, a half, three quarters and
                // all of it; the full-pot bet of 40 is the one sent.
                phone.Run("tap btnPot15");
                Assert.Equal("Bet 20", Button(phone, "btnBet"));
                phone.Run("tap btnPot34");
                Assert.Equal("Bet 30", Button(phone, "btnBet"));
                phone.Run("tap btnPotFull");
                phone.Run("tap btnBet");
                phone.Until(() => Sent(phone, "TABLEACTION\t101\tBET\t40"));
                // The next turn is awaited only once the pot shows 120, and checking then sends
                // amount 0.
                phone.Until(() => phone.Find<CSTPlayerChip>("MainPot").PlayerChipValue == 120);
                Turn(phone);
                phone.Run("tap btnCheck");
                phone.Until(() => Sent(phone, "TABLEACTION\t101\tCHECK\t0"));
            }
        }

        [Fact]
        public void EndOfRound_AnAllInForLess_PutsTheRestInASidePot()
        {
            using (var phone = AtTable(Mumbai))
            {
                // The second hand has a second house player, who brings the table's minimum buy-in.
                Fold(phone, "101");
                Turn(phone);
                // Raising with btnPre1 here is the all-in; the test waits for SidePot1 to fill,
                // then checks the seat names and the 1200 and 3180 split.
                phone.Run("tap btnPre1");
                phone.Run("tap btnRaise");
                phone.Until(() => phone.Find<CSTPlayerChip>("SidePot1").PlayerChipValue > 0);
                Assert.Equal(new[] { "player1", "Ravi", "Anita" }, new[] { "Seat1", "Seat2", "Seat3" }.Select(n => phone.Find<Label>(n).Text));
                Assert.Equal((1200, 3180), (phone.Find<CSTPlayerChip>("MainPot").PlayerChipValue, phone.Find<CSTPlayerChip>("SidePot1").PlayerChipValue));
            }
        }

        [Fact]
        public void NextHand_ItsBlindsStayOnTheTable()
        {
            using (var phone = AtTable(Mumbai))
            {
                Fold(phone, "101");
                Turn(phone);
                // The wait lets the new hand run on, and PlayerChip1 must still show the 20 posted
                // in it.
                phone.Run("wait 2000");
                Assert.Equal(20, phone.Find<CSTPlayerChip>("PlayerChip1").PlayerChipValue);
            }
        }

        [Fact]
        public void FirstHand_Back_AsksToLeaveInTheMiddleOfAHand()
        {
            using (var phone = AtTable(Mumbai))
            {
                Turn(phone);
                phone.Run("back");
                // The mid-hand wording of the exit prompt, newline and space included, is matched
                // exactly.
                Assert.Equal("You are in the middle of a hand.\n Are you sure want to leave the table.", phone.Find<Label>("TableExitMessage").Text);
            }
        }

        [Fact]
        public void RebuyInTheHand_Back_StillAsksToLeaveInTheMiddleOfAHand()
        {
            using (var phone = AtTable(OmahaHunt))
            {
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                phone.Run("tap ImgRebuy1");
                // PlayerChip is the account's balance; 20000 is what ImgRebuy1 leaves in
                // Rebuy_BuysChips, and the prompt must still treat the hand as under way.
                phone.Until(() => App.objMainUserViewModel.PlayerChip == 20000);
                Turn(phone);
                phone.Run("back");
                Assert.Equal("You are in the middle of a hand.\n Are you sure want to leave the table.", phone.Find<Label>("TableExitMessage").Text);
            }
        }

        [Theory]
        [InlineData("ImgRebuy1", "REBUYBREAK1", 20000)]
        [InlineData("ImgRebuy2", "REBUYBREAK2", 15000)]
        public void Rebuy_BuysChips(string button, string command, double chipsLeft)
        {
            using (var phone = AtTable(OmahaHunt))
            {
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.Equal("Rebuy", phone.Find<Label>("lblTourneyPopupHeader").Text);
                phone.Run("tap " + button);
                // chipsLeft is the balance after paying, so ImgRebuy1 leaves 20000 and ImgRebuy2
                // 15000; each button sends its own command with the tournament id T3.
                phone.Until(() => Sent(phone, command + "\tT3") && App.objMainUserViewModel.PlayerChip == chipsLeft);
                Assert.False(Shown(phone, "objTourneyAddOnRebuyView"));
            }
        }

        [Fact]
        public void Rebuy2X_NotOffered_IsRefused()
        {
            using (var phone = AtTable(OmahaHunt, "player2@misaza.test", "secret2"))
            {
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                // player2 is not offered the second rebuy: the button is disabled, and a tap
                // neither closes the view nor sends REBUYBREAK2.
                Assert.False(phone.Find<CSTCustomButton>("ImgRebuy2").IsEnabled);
                phone.Run("tap ImgRebuy2");
                Assert.True(Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.False(Sent(phone, "REBUYBREAK2\tT3"));
            }
        }

        /// <summary>Cancels the rebuy offered on sitting down, folds the first hand and waits for the add-on offer.</summary>
        static void ReachTheAddOn(Phone phone)
        {
            phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
            phone.Run("tap ImgCancel");
            Assert.False(Shown(phone, "objTourneyAddOnRebuyView"));
            Fold(phone, "T3");
            // Rebuy and add-on share one view, told apart by lblTourneyPopupHeader, so the wait
            // checks that the header reads Add on as well as that the view is shown.
            phone.Until(() => phone.Find<Label>("lblTourneyPopupHeader").Text == "Add on" && Shown(phone, "objTourneyAddOnRebuyView"));
        }

        [Fact]
        public void AddOn_AfterTheFirstHand_BuysChips()
        {
            using (var phone = AtTable(OmahaHunt))
            {
                ReachTheAddOn(phone);
                // The add-on costs 10000 and leaves 15000, so the balance was 25000 before it; no
                // REBUYBREAK line may go out, since the rebuy was cancelled.
                Assert.Equal("Do you want to buy add on 3000 chips for 10000?", phone.Find<Label>("lblMessage").Text);
                phone.Run("tap ImgAddOn");
                phone.Until(() => Sent(phone, "ADDON\tT3") && App.objMainUserViewModel.PlayerChip == 15000);
                Assert.False(Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.DoesNotContain(phone.Server.Received, r => r.Contains("REBUYBREAK"));
            }
        }

        [Fact]
        public void AddOn_WithoutEnoughChips_IsRefused_DepositOpensTheCashier()
        {
            using (var phone = AtTable(OmahaHunt, "player2@misaza.test", "secret2"))
            {
                ReachTheAddOn(phone);
                phone.Run("tap ImgAddOn");
                // The shortfall is caught in the app: a toast, no ADDON line, and Deposit opens
                // CashierHomePage without sending anything.
                Assert.StartsWith("You do not have enough chips for ADD ON", Android.Widget.Toast.LastShown);
                phone.Run("tap ImgDeposit");
                phone.Until(() => phone.Page is MisaZa.Views.Cashier.CashierHomePage);
                Assert.DoesNotContain(phone.Server.Received, r => r.Contains("ADDON") || r.Contains("DEPOSIT"));
            }
        }

        [Fact]
        public void Offer_ClosesWhenItsCountdownEnds()
        {
            using (var phone = AtTable(OmahaHunt))
            {
                // offerSeconds is set before the add-on is offered, so its countdown starts from
                // 2.
                phone.Server.Data.tournaments[1].offerSeconds = 2;
                // The countdown's first text is kept: on a busy machine it may tick before the offer is looked at.
                var timer = phone.Find<Label>("lblTimeSpan");
                var texts = new System.Collections.Generic.List<string>();
                timer.PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(Label.Text)) texts.Add(timer.Text); };
                ReachTheAddOn(phone);
                // 2 sec among the texts shows the countdown started at the server's value, and
                // closing without an ADDON line shows that running out is not taken as accepting.
                Assert.Contains("2 sec", texts);
                phone.Until(() => !Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.DoesNotContain(phone.Server.Received, r => r.Contains("ADDON"));
            }
        }

        [Fact]
        public void AddOn_OfferedOverAnOpenRebuy_CountsItsSecondsOnce()
        {
            using (var phone = AtTable(OmahaHunt))
            {
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                // The 6 seconds are set after the rebuy offer is up and before the hand that
                // brings the add-on, so only the add-on uses them.
                phone.Server.Data.tournaments[1].offerSeconds = 6;
                Fold(phone, "T3");
                phone.Until(() => phone.Find<Label>("lblTourneyPopupHeader").Text == "Add on");
                var shown = System.Diagnostics.Stopwatch.StartNew();
                phone.Until(() => !Shown(phone, "objTourneyAddOnRebuyView"));
                // At one tick a second the offer lasts about 6 seconds; a close in under 4.5 would
                // mean its seconds were counted off faster than real time.
                Assert.True(shown.Elapsed.TotalSeconds > 4.5, "closed after " + shown.Elapsed);
            }
        }

        /// <summary>Folds the first two hands at Night Turbo's table and waits for the ICM deal.</summary>
        static void ReachTheDeal(Phone phone)
        {
            Fold(phone, "T4");
            Fold(phone, "T4");
            phone.Until(() => Shown(phone, "objTourneyDealDetailsView"));
        }

        [Fact]
        public void IcmDeal_Accepted_EndsTheTournamentWithThePlacedMessage()
        {
            using (var phone = AtTable(NightTurbo))
            {
                ReachTheDeal(phone);
                // The deal list's rows are DealDataClass items, three in this game.
                var rows = phone.Find<ListView>("TourneyDealPlayerList").ItemsSource.Cast<DealDataClass>().ToList();
                Assert.Equal(3, rows.Count);
                var mine = rows.Single(r => r.PlayerName == "player1@misaza.test");
                phone.Run("tap ImgAccept");
                phone.Until(() => Sent(phone, "ICMACCEPT\tT4") && Shown(phone, "objTournamentWinnerView"));
                // FormattedText joins the label's spans, so ToString gives the whole message to
                // search.
                string message = phone.Find<TournamentWinnerView>("objTournamentWinnerView").FindByName<Label>("lblMessage").FormattedText.ToString();
                Assert.Contains("Thank you for playing the Night Turbo Tournament.", message);
                // Place and payout come from the player's own deal row, so the message must agree
                // with the list.
                Assert.Contains("You placed " + mine.PlayerSrNo, message);
                Assert.Contains("won " + mine.PlayerPayout + " which has been deposited", message);
                phone.Run("tap ImgOk");
                Assert.False(Shown(phone, "objTournamentWinnerView"));
            }
        }

        [Fact]
        public void IcmDeal_AHyphenInAName_StaysInTheName()
        {
            using (var phone = new Phone())
            {
                // The house player's name is changed before sign-in so the deal built later
                // carries the hyphenated name.
                phone.Server.Data.housePlayers[0] = "Jean-Luc";
                phone.SignIn();
                Open(phone, NightTurbo);
                ReachTheDeal(phone);
                var rows = phone.Find<ListView>("TourneyDealPlayerList").ItemsSource.Cast<DealDataClass>().ToList();
                // Rows keep the server's order, house player first, with each name whole; payouts
                // are compared as strings.
                Assert.Equal(new[] { "Jean-Luc", "player1@misaza.test", "Anita" }, rows.Select(r => r.PlayerName));
                Assert.Equal(new[] { "4333", "3000", "2666" }, rows.Select(r => r.PlayerPayout));
                // rows[1] is the signed-in player's row, and it alone is checked for the #FFFF00
                // colour.
                Assert.Equal("#FFFF00", rows[1].PlayerColor);
            }
        }

        [Theory]
        [InlineData("ImgReject")]
        [InlineData("ImgClosePopup")]
        public void IcmDeal_RejectedOrClosed_IsDeclined(string button)
        {
            using (var phone = AtTable(NightTurbo))
            {
                ReachTheDeal(phone);
                phone.Run("tap " + button);
                // Reject and the close image both send ICMDECLINED for T4 and hide the deal view.
                phone.Until(() => Sent(phone, "ICMDECLINED\tT4") && !Shown(phone, "objTourneyDealDetailsView"));
            }
        }

        [Fact]
        public void IcmDeal_ClosesWhenItsCountdownEnds()
        {
            using (var phone = AtTable(NightTurbo))
            {
                // dealSeconds is set before the two hands, so the deal's countdown starts from 2.
                phone.Server.Data.tournaments[2].dealSeconds = 2;
                ReachTheDeal(phone);
                phone.Until(() => !Shown(phone, "objTourneyDealDetailsView"));
                // Letting the countdown run out sends neither ICMACCEPT nor ICMDECLINED.
                Assert.DoesNotContain(phone.Server.Received, r => r.Contains("ICM"));
            }
        }

        [Fact]
        public void Busted_OutOfThePrizes_GetsTheBetterLuckMessage()
        {
            using (var phone = AtTable(NightTurbo))
            {
                Turn(phone);
                // At Night Turbo the btnPre1 raise busts the player out of the prizes, which
                // brings the winner view with the better-luck line.
                phone.Run("tap btnPre1");
                phone.Run("tap btnRaise");
                phone.Until(() => Shown(phone, "objTournamentWinnerView"));
                string message = phone.Find<TournamentWinnerView>("objTournamentWinnerView").FindByName<Label>("lblMessage").FormattedText.ToString();
                Assert.Contains("We wish you better luck next time.", message);
            }
        }

        [Fact]
        public void LeavingTheTable_KeepsTheConnectionForTheNextJoin()
        {
            using (var phone = AtTable(Mumbai))
            {
                phone.Run("back");
                // Exit returns to NewGameLobby and sends EXITTABLE while the socket stays open, so
                // Open can seat the player again on the same connection.
                phone.Run("tap ImgExit");
                phone.Until(() => phone.Page is NewGameLobby && Sent(phone, "EXITTABLE\t101"));
                // The stack comes back less the small blind the folded hand took.
                phone.Until(() => App.objMainUserViewModel.PlayerChip == 24990);
                Open(phone, Mumbai);
                Turn(phone);
            }
        }

        [Fact]
        public void ConnectionLost_TheTableCloses()
        {
            using (var phone = AtTable(Mumbai))
            {
                phone.Run("drop");
                // The table's notice is reached once the app has connected again and the no-connection popup is gone.
                phone.Until(() => Shown(phone, "objCloseGameTableView") && Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count == 0);
                phone.Run("tap ImgExit");
                phone.Until(() => phone.Page is NewGameLobby);
                // Leaving through the notice clears the shared IsGameTableOpen flag.
                Assert.False(ModCommon.IsGameTableOpen);
            }
        }
    }
}
