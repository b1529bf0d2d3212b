using System;
using System.Linq;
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
        /// <summary>Joins a table as the lobby does (the JOINTABLE line) and waits for the table page.</summary>
        static void Join(Phone phone, string tableId, string password = "")
        {
            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("JOINTABLE\t" + tableId + "\t" + password + "\n");
            phone.Until(() => phone.Page is GameTable);
        }

        static bool Shown(Phone phone, string name) => phone.Find<VisualElement>(name)?.IsVisible == true;

        static string Button(Phone phone, string name) => phone.Find<CSTCustomButton>(name).ButtonText;

        static bool Sent(Phone phone, string line) => phone.Server.Received.Any(r => r.EndsWith(">" + line));

        /// <summary>Waits for the player's turn.</summary>
        static void Turn(Phone phone) => phone.Until(() => Shown(phone, "PlayerActionButton"));

        static void Fold(Phone phone, string tableId)
        {
            Turn(phone);
            phone.Run("tap btnFold");
            phone.Until(() => Sent(phone, "TABLEACTION\t" + tableId + "\tFOLD\t0"));
        }

        [Fact]
        public void JoiningATable_OpensTheTableWithItsIcons()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "101");
                Assert.Equal("Mumbai", phone.Page.Title);
                Assert.True(Shown(phone, "IconChat") && Shown(phone, "imgSlider") && Shown(phone, "IconslideUpSettings") && Shown(phone, "SponserLogo"));
                Assert.True(ModCommon.IsGameTableOpen);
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
                MessagingCenter.Subscribe<App, string>(this, "JoinTableFailed", (s, m) => message = m);
                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("JOINTABLE\t102\tking\n");
                phone.Until(() => message != null);
                MessagingCenter.Unsubscribe<App, string>(this, "JoinTableFailed");
                Assert.Equal("Wrong password.", message);
                Assert.IsType<MainTabPage>(phone.Page);
            }
        }

        [Fact]
        public void SponsorLogo_OpensTheSponsorsPage()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "101");
                phone.Until(() => phone.Find<Image>("SponserLogo").Source != null);
                phone.Run("tap SponserLogo");
                phone.Until(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.LastOrDefault() is MisaZa.Views.CommanPages.ProfileWebView);
                phone.Until(() => DeviceStandIn.Screen.Render().Contains("/app/sponsor.asp"));
            }
        }

        [Fact]
        public void OptionsIcon_NotSeated_AsksToSitFirst()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                ModCommon.ImplemultiTable.NotifyMultiGameTableControl("101");
                MessagingCenter.Send<App, bool>(App.CurrentApp, "ShowTableGameTable", true);
                phone.Until(() => phone.Page is GameTable);
                phone.Run("tap IconslideUpSettings");
                Assert.Equal("Please sit on table first.", Android.Widget.Toast.LastShown);
                Assert.False(Shown(phone, "slideUp"));
            }
        }

        [Fact]
        public void OptionsIcon_Seated_OpensTheBottomMenuOutsideTheTurn()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "101");
                Turn(phone);
                phone.Run("tap IconslideUpSettings");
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
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "101");
                phone.Run("tap IconChat");
                Assert.True(Shown(phone, "ChatPanel"));
                phone.Run("tap ImgCloseChat");
                Assert.False(Shown(phone, "ChatPanel"));
                phone.Run("tap imgSlider");
                Assert.True(Shown(phone, "SliderPanel"));
                phone.Run("tap imgSlider");
                Assert.False(Shown(phone, "SliderPanel"));
            }
        }

        [Fact]
        public void Turn_RaisePreset_SendsTheRaise()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "101");
                Turn(phone);
                Assert.Equal("Call 10", Button(phone, "btnCall"));
                phone.Run("tap btnRaise3X");
                Assert.Equal("Raise 70", Button(phone, "btnRaise"));
                phone.Run("tap btnRaise");
                phone.Until(() => Sent(phone, "TABLEACTION\t101\tRAISE\t70"));
            }
        }

        [Fact]
        public void Turn_Keypad_DigitsPointAndBackspace()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "101");
                Turn(phone);
                phone.Run("tap IconKeyPad");
                foreach (var key in new[] { "Img1Button", "Img5Button", "Img0Button", "ImgDotButton", "Img5Button" })
                    phone.Run("tap " + key);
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
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "101");
                Turn(phone);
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
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "101");
                Turn(phone);
                phone.Run("tap btnCall");
                phone.Until(() => phone.Find<CSTPlayerChip>("MainPot").PlayerChipValue == 40);
                Assert.Equal(0, phone.Find<CSTPlayerChip>("PlayerChip1").PlayerChipValue);
                phone.Until(() => Shown(phone, "PlayerBETActionButton"));
                phone.Run("tap btnPot15");
                Assert.Equal("Bet 20", Button(phone, "btnBet"));
                phone.Run("tap btnPot34");
                Assert.Equal("Bet 30", Button(phone, "btnBet"));
                phone.Run("tap btnPotFull");
                phone.Run("tap btnBet");
                phone.Until(() => Sent(phone, "TABLEACTION\t101\tBET\t40"));
                phone.Until(() => phone.Find<CSTPlayerChip>("MainPot").PlayerChipValue == 120);
                Turn(phone);
                phone.Run("tap btnCheck");
                phone.Until(() => Sent(phone, "TABLEACTION\t101\tCHECK\t0"));
            }
        }

        [Fact]
        public void EndOfRound_AnAllInForLess_PutsTheRestInASidePot()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "T1");
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                phone.Run("tap ImgCancel");
                Fold(phone, "T1");
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                phone.Run("tap ImgCancel");
                Turn(phone);
                phone.Run("tap btnPre1");
                phone.Run("tap btnRaise");
                phone.Until(() => phone.Find<CSTPlayerChip>("SidePot1").PlayerChipValue > 0);
                Assert.True(phone.Find<CSTPlayerChip>("MainPot").PlayerChipValue > phone.Find<CSTPlayerChip>("SidePot1").PlayerChipValue);
            }
        }

        [Theory]
        [InlineData("player1@misaza.test", "secret1", "ImgRebuy1", "REBUYBREAK1", 20000)]
        [InlineData("player1@misaza.test", "secret1", "ImgRebuy2", "REBUYBREAK2", 15000)]
        public void Rebuy_BuysChips(string email, string password, string button, string command, double chipsLeft)
        {
            using (var phone = new Phone())
            {
                phone.SignIn(email, password);
                Join(phone, "T1");
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.Equal("Rebuy", phone.Find<Label>("lblTourneyPopupHeader").Text);
                phone.Run("tap " + button);
                phone.Until(() => Sent(phone, command + "\tT1") && App.objMainUserViewModel.PlayerChip == chipsLeft);
                Assert.False(Shown(phone, "objTourneyAddOnRebuyView"));
            }
        }

        [Fact]
        public void Rebuy2X_NotOffered_IsRefused()
        {
            using (var phone = new Phone())
            {
                phone.SignIn("player2@misaza.test", "secret2");
                Join(phone, "T1");
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.False(phone.Find<CSTCustomButton>("ImgRebuy2").IsEnabled);
                phone.Run("tap ImgRebuy2");
                Assert.True(Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.False(Sent(phone, "REBUYBREAK2\tT1"));
            }
        }

        [Fact]
        public void AddOn_AfterTheFirstHand_BuysChips()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "T1");
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                phone.Run("tap ImgCancel");
                Assert.False(Shown(phone, "objTourneyAddOnRebuyView"));
                Fold(phone, "T1");
                phone.Until(() => phone.Find<Label>("lblTourneyPopupHeader").Text == "Add on" && Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.Equal("Do you want to buy add on 3000 chips for 10000?", phone.Find<Label>("lblMessage").Text);
                phone.Run("tap ImgAddOn");
                phone.Until(() => Sent(phone, "ADDON\tT1") && App.objMainUserViewModel.PlayerChip == 15000);
                Assert.False(Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.DoesNotContain(phone.Server.Received, r => r.Contains("REBUYBREAK"));
            }
        }

        [Fact]
        public void AddOn_WithoutEnoughChips_IsRefused_DepositOpensTheCashier()
        {
            using (var phone = new Phone())
            {
                phone.SignIn("player2@misaza.test", "secret2");
                Join(phone, "T1");
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                phone.Run("tap ImgCancel");
                Fold(phone, "T1");
                phone.Until(() => phone.Find<Label>("lblTourneyPopupHeader").Text == "Add on" && Shown(phone, "objTourneyAddOnRebuyView"));
                phone.Run("tap ImgAddOn");
                Assert.StartsWith("You do not have enough chips for ADD ON", Android.Widget.Toast.LastShown);
                phone.Run("tap ImgDeposit");
                phone.Until(() => phone.Page is MisaZa.Views.Cashier.CashierHomePage);
                Assert.DoesNotContain(phone.Server.Received, r => r.Contains("ADDON") || r.Contains("DEPOSIT"));
            }
        }

        [Fact]
        public void Offer_ClosesWhenItsCountdownEnds()
        {
            using (var phone = new Phone())
            {
                phone.Server.Data.tourneyTables[0].offerSeconds = 2;
                phone.SignIn();
                Join(phone, "T1");
                phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.Equal("2 sec", phone.Find<Label>("lblTimeSpan").Text);
                phone.Until(() => !Shown(phone, "objTourneyAddOnRebuyView"));
                Assert.DoesNotContain(phone.Server.Received, r => r.Contains("REBUYBREAK"));
            }
        }

        /// <summary>Plays the first two hands of T1 (folding) and waits for the ICM deal.</summary>
        static void ReachTheDeal(Phone phone)
        {
            phone.SignIn();
            Join(phone, "T1");
            phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
            phone.Run("tap ImgCancel");
            Fold(phone, "T1");
            phone.Until(() => Shown(phone, "objTourneyAddOnRebuyView"));
            phone.Run("tap ImgCancel");
            Fold(phone, "T1");
            phone.Until(() => Shown(phone, "objTourneyDealDetailsView"));
        }

        [Fact]
        public void IcmDeal_Accepted_EndsTheTournamentWithThePlacedMessage()
        {
            using (var phone = new Phone())
            {
                ReachTheDeal(phone);
                var rows = phone.Find<ListView>("TourneyDealPlayerList").ItemsSource.Cast<DealDataClass>().ToList();
                Assert.Equal(3, rows.Count);
                var mine = rows.Single(r => r.PlayerName == "player1@misaza.test");
                phone.Run("tap ImgAccept");
                phone.Until(() => Sent(phone, "ICMACCEPT\tT1") && Shown(phone, "objTournamentWinnerView"));
                string message = phone.Find<TournamentWinnerView>("objTournamentWinnerView").FindByName<Label>("lblMessage").FormattedText.ToString();
                Assert.Contains("Thank you for playing the Sunday Special Tournament.", message);
                Assert.Contains("You placed " + mine.PlayerSrNo, message);
                Assert.Contains("won " + mine.PlayerPayout + " which has been deposited", message);
                phone.Run("tap ImgOk");
                Assert.False(Shown(phone, "objTournamentWinnerView"));
            }
        }

        [Theory]
        [InlineData("ImgReject")]
        [InlineData("ImgClosePopup")]
        public void IcmDeal_RejectedOrClosed_IsDeclined(string button)
        {
            using (var phone = new Phone())
            {
                ReachTheDeal(phone);
                phone.Run("tap " + button);
                phone.Until(() => Sent(phone, "ICMDECLINED\tT1") && !Shown(phone, "objTourneyDealDetailsView"));
            }
        }

        [Fact]
        public void IcmDeal_ClosesWhenItsCountdownEnds()
        {
            using (var phone = new Phone())
            {
                phone.Server.Data.tourneyTables[0].dealSeconds = 2;
                ReachTheDeal(phone);
                phone.Until(() => !Shown(phone, "objTourneyDealDetailsView"));
                Assert.DoesNotContain(phone.Server.Received, r => r.Contains("ICM"));
            }
        }

        [Fact]
        public void Busted_OutOfThePrizes_GetsTheBetterLuckMessage()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "T2");
                phone.Until(() =>
                {
                    if (Shown(phone, "PlayerActionButton") && Shown(phone, "btnCall")) phone.Run("tap btnCall");
                    return Shown(phone, "objTournamentWinnerView");
                });
                string message = phone.Find<TournamentWinnerView>("objTournamentWinnerView").FindByName<Label>("lblMessage").FormattedText.ToString();
                Assert.Contains("We wish you better luck next time.", message);
            }
        }

        [Fact]
        public void LeavingTheTable_KeepsTheConnectionForTheNextJoin()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "101");
                phone.Run("back");
                phone.Run("tap ImgExit");
                phone.Until(() => phone.Page is MainTabPage && Sent(phone, "EXITTABLE\t101"));
                // The stack comes back less the small blind the folded hand took.
                phone.Until(() => App.objMainUserViewModel.PlayerChip == 24990);
                Join(phone, "101");
                Turn(phone);
            }
        }

        [Fact]
        public void ConnectionLost_TheTableCloses()
        {
            using (var phone = new Phone())
            {
                phone.SignIn();
                Join(phone, "101");
                phone.Server.DropConnection("player1@misaza.test");
                // The table's notice is reached once the app has connected again and the no-connection popup is gone.
                phone.Until(() => Shown(phone, "objCloseGameTableView") && Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count == 0);
                phone.Run("tap ImgExit");
                phone.Until(() => phone.Page is MainTabPage);
                Assert.False(ModCommon.IsGameTableOpen);
            }
        }
    }
}
