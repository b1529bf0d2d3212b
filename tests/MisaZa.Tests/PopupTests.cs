using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DeviceStandIn;
using GameServerStandIn;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels;
using MisaZa.ViewModels.GameTables;
using MisaZa.Views.CocossharpGameTable.CocossharpSoloGame;
using MisaZa.Views.CocossharpGameTable.POPUPPAGES;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace MisaZa.Tests
{
    /// <summary>The game table's popups, pushed as the table pushes them, with the table's data.</summary>
    public class PopupTests : IDisposable
    {
        readonly ITestOutputHelper output;

        /// <summary>
        /// xUnit builds a new instance for each test, so clearing here removes popups an earlier
        /// test left open.
        /// </summary>
        public PopupTests(ITestOutputHelper output)
        {
            this.output = output;
            Dispose();
        }

        /// <summary>No popup stays on the screen for the next test.</summary>
        public void Dispose()
        {
            // When no popup is open it returns at once, and IsPlayMoneyUser is left as it is.
            if (PopupNavigation.Instance.PopupStack.Count == 0) return;
            PopupNavigation.Instance.PopAllAsync();
            Program.Settle();
            ModCommon.IsPlayMoneyUser = false;
        }

        const string Me = "player1@misaza.test";

        /// <summary>
        /// Writes player1 into seat 2 of table 101, the first table, as JOINTABLE leaves it. It
        /// also gives every seat a stack of zero, since a new double array is all zeros.
        /// </summary>
        static Phone SignedInAtTable(int seat = 2)
        {
            var phone = new Phone();
            phone.SignIn();
            var t = phone.Server.Data.tables[0];
            t.seated[seat] = Me; // seated at table 101 as JOINTABLE leaves it
            t.stacks = new double[t.seated.Count];
            return phone;
        }

        static void Open(PopupPage popup)
        {
            // The push is not awaited; Settle lets it and the popup's appearing work finish.
            PopupNavigation.Instance.PushAsync(popup);
            Program.Settle();
        }

        /// <summary>
        /// Null when nothing is open, which is how the tests detect that a popup closed.
        /// </summary>
        static PopupPage Top => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>
        /// Writes the touch and the screen after it to the test output, so a failure can be traced
        /// screen by screen.
        /// </summary>
        string Run(Phone phone, string touch)
        {
            phone.Run(touch);
            var screen = Screen.Render();
            output.WriteLine("> " + touch + "\n" + screen);
            return screen;
        }

        /// <summary>Sends a command line as the table does with a popup's command.</summary>
        static void Send(string line) => App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(line + "\n");

        [Fact]
        public void TableInfo_ShowsTheTablesValues_OkAndCloseAnswer()
        {
            using (var phone = SignedInAtTable())
            {
                var t = phone.Server.Data.tables[0];
                // The popup's values are taken from the server's table record, so the screen shows
                // the same data the server holds, with amounts at two decimals (400.00 and
                // 2000.00).
                var popup = new GameTableInfoPopup
                {
                    tableid = t.tableId, TableName = t.tableName, Min_Limit = t.minBuyIn, Max_Limit = t.maxBuyIn,
                    Rake = t.rake, RakeCap = t.rakeCap, ShowGameLimit = t.stakeType, ShowGameType = t.gameType
                };
                var answers = new List<string>();
                // Records which button answered and pops the popup, so the same instance can be
                // reopened for the second button.
                popup.OnPopupCallBack += (s, e) => { answers.Add(e.btnOkClicked ? "ok" : "close"); PopupNavigation.Instance.PopAsync(); };
                Open(popup);
                var screen = Run(phone, "show");
                foreach (var text in new[] { "\"101\"", "\"Mumbai\"", "\"400.00\"", "\"2000.00\"", "\"5%\"", "\"50.00\"", "\"NL\"", "\"HOLDEM\"", "\"Min Buy-In\"" })
                    Assert.Contains(text, screen);
                Run(phone, "tap ImgConfirm");
                Assert.Null(Top);
                Open(popup);
                Run(phone, "tap ImgClosePopup");
                Assert.Null(Top);
                Assert.Equal(new[] { "ok", "close" }, answers);
            }
        }

        [Fact]
        public void Exit_LeavesTheTable_CancelAndXKeepIt_MessageDiffersInAHand()
        {
            using (var phone = SignedInAtTable())
            {
                var popup = new TableExitPopup { IsInGame = true };
                // Stands in for the table: only an EXITTABLE command sends EXITTABLE for table
                // 101.
                popup.PopupCommand += c => { if (c[0] == "EXITTABLE") Send("EXITTABLE\t101"); };
                Open(popup);
                Assert.Equal("You are in the middle of a hand.\n Are you sure want to leave the table.", phone.Find<Label>("TableExitMessage").Text);
                Run(phone, "tap ImgCancel");
                Assert.Null(Top);
                // IsInGame chooses the message; the shorter one is shown when the player is not in
                // a hand.
                popup.IsInGame = false;
                Open(popup);
                Assert.Equal("Are you sure want to leave the table.", phone.Find<Label>("TableExitMessage").Text);
                Run(phone, "tap ImgClosePopup");
                Assert.Null(Top);
                // Cancel and X send nothing, so player1 still holds seat 2.
                Assert.Equal(Me, phone.Server.Data.tables[0].seated[2]);
                Open(popup);
                Run(phone, "tap ImgExit");
                Assert.Null(Top);
                // The server empties the seat once it handles EXITTABLE.
                phone.Until(() => phone.Server.Data.tables[0].seated[2] == "");
            }
        }

        PlayerHandHistory OpenHistory(Phone phone, string tableId, int tournamentId)
        {
            // The fetch runs on a pool thread and Result blocks the test until the list is back. A
            // tournamentId of 0 marks a cash table; any other value sets IsTourney.
            var list = System.Threading.Tasks.Task.Run(() => GameTablePopupViewModel.GetTableHandHistory(tableId, tournamentId)).Result;
            var popup = new PlayerHandHistory { objHandHistoryList = list, IsTourney = tournamentId != 0, Blinds = "10/20", HandGameId = "1", TourneyId = tournamentId.ToString(), IsPageOpen = true };
            Open(popup);
            return popup;
        }

        /// <summary>
        /// Renders every row with the item template and joins the rows with newlines, so one whole
        /// row can be matched with Contains.
        /// </summary>
        static string Rows(ListView list) => string.Join("\n", list.ItemsSource.Cast<object>().Select(i => Screen.RowText(list.ItemTemplate, list, i)));

        [Fact]
        public void HandHistory_OpensOnTheLastHand_ListAndTapLoadsAnother_Closes()
        {
            using (var phone = SignedInAtTable())
            {
                // The popup opens on the last hand, 5002, and its stages list fills
                // asynchronously.
                OpenHistory(phone, "101", 0);
                var details = phone.Find<ListView>("LastHandDetailsListView");
                phone.Until(() => details.ItemsSource != null);
                var screen = Run(phone, "show");
                Assert.Contains("\"Hand Id : 5002\"", screen);
                Assert.Contains("\"01 Dec 2026 20:17\"", screen);
                var stages = Rows(details);
                Assert.Contains("Pre-Flop", stages);
                Assert.Contains("Flop | <facecards1_card_3h> | <facecards1_card_3s> | <facecards1_card_jd> | <> | <> | 40", stages);
                Assert.Contains("player2 | <ActionRETURN> | -40", stages);
                Assert.Contains("player2 | <ActionWIN> | 40", stages);
                // The history icon switches to the list of hands; row 1 is hand 5001.
                Run(phone, "tap OnClickHandHistoryImage");
                Assert.Contains("Hands ID: 5001", Run(phone, "show"));
                Run(phone, "tap HandHistoryListview 1");
                phone.Until(() => phone.Find<Label>("lblHandNumber").Text == "Hand Id : 5001");
                stages = Rows(details);
                Assert.Contains("River | <facecards1_card_as> | <facecards1_card_kd> | <facecards1_card_7h> | <facecards1_card_2c> | <facecards1_card_9s> | 240", stages);
                Assert.Contains("Showdown | <> | <> | <> | <> | <> | Pair of Aces | 240", stages);
                Run(phone, "tap closeArea");
                Assert.Null(Top);
                // Opened for T3 of tournament 502, the header shows the tour id and the
                // tournament's own last hand.
                OpenHistory(phone, "T3", 502);
                phone.Until(() => phone.Find<Label>("lblHandNumber").Text == "Hand Id : 7001");
                Assert.Contains("\"Tour ID:502\"", Run(phone, "show"));
                Assert.Contains("player1 | <ActionWIN> | 100", Rows(phone.Find<ListView>("LastHandDetailsListView")));
            }
        }

        [Fact]
        public void HandHistory_NoHandsPlayed()
        {
            using (var phone = new Phone())
            {
                // Player2 has played no hands at 102, so the popup says so and hides the details
                // grid.
                phone.SignIn("player2@misaza.test", "secret2");
                OpenHistory(phone, "102", 0);
                Assert.Contains("\"No Hands Played\"", Run(phone, "show"));
                Assert.False(phone.Find<Grid>("LastHandDetails").IsVisible);
            }
        }

        [Fact]
        public void HandHistory_AHandThatCannotBeLoaded_KeepsTheListShown()
        {
            using (var phone = SignedInAtTable())
            {
                OpenHistory(phone, "101", 0);
                phone.Until(() => phone.Find<Label>("lblHandNumber").Text == "Hand Id : 5002");
                Run(phone, "tap OnClickHandHistoryImage");
                // With the server gone, loading the tapped hand fails. The loader hides, the list
                // stays shown and the details stay hidden.
                phone.Server.Dispose(); // the server can no longer be reached
                Run(phone, "tap HandHistoryListview 1");
                phone.Until(() => !phone.Find<VisualElement>("PageLoader").IsVisible);
                Assert.True(phone.Find<Grid>("HandHistoryListGrid").IsVisible);
                Assert.False(phone.Find<Grid>("LastHandDetails").IsVisible);
            }
        }

        /// <summary>
        /// Items are whole dates, so date.Date is looked up; the result is -1 if the date is not
        /// listed.
        /// </summary>
        static int CalendarRow(Phone phone, DateTime date) =>
            ((List<DateTime>)phone.Find<ListView>("CalendarCtrl").ItemsSource).IndexOf(date.Date);

        [Fact]
        public void HandReplayer_DatesGameTypeAndResultFilterTheSearch_ReversedRangeRefused_Closes()
        {
            using (var phone = SignedInAtTable())
            {
                var today = DateTime.Today;
                // Moves the first two hands to three days ago, inside the range from 10 days ago
                // to yesterday searched below.
                foreach (var h in phone.Server.Data.hands.Take(2))
                    h.startDate = today.AddDays(-3).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                var vm = new ViewHandListViewModel();
                Open(new SelectHandForVisualizer { BindingContext = vm });

                Run(phone, "tap btnStartDate");
                Run(phone, "tap CalendarCtrl " + CalendarRow(phone, today.AddDays(-10)));
                Run(phone, "tap btnToDate");
                // 12 days ago is before the start of 10 days ago, so the search is refused with a
                // toast and the list stays empty.
                Run(phone, "tap CalendarCtrl " + CalendarRow(phone, today.AddDays(-12)));
                Assert.Equal(today.AddDays(-10), vm.V_StartDate);
                Assert.Equal(today.AddDays(-12), vm.V_EndDate);
                Run(phone, "tap btnSearch");
                Assert.Equal("Please select an end date after the start date.", Android.Widget.Toast.LastShown);
                Assert.Empty(vm.HandList);

                Run(phone, "tap btnToDate");
                Run(phone, "tap CalendarCtrl " + CalendarRow(phone, today.AddDays(-1)));
                Run(phone, "tap lblGameType");
                // Row 1 of the game type list is HOLDEM.
                Run(phone, "tap GameTypeListView 1");
                Assert.Equal("HOLDEM", vm.SelectedGameName);
                Run(phone, "tap btnSearch");
                phone.Until(() => vm.HandList.Count == 2);
                // Both moved hands are found; the won one shows its hole cards, the board image
                // and a pot of 240.
                Assert.Contains("<IconHHWon> | AH QC | <> | <board_as_kd_7h_2c_9s> | 240", Rows(phone.Find<ListView>("HandDetailList")));
                // Won-only leaves hand 5001 and lost-only leaves 5002.
                Run(phone, "tap onShowMyWonHands");
                Run(phone, "tap btnSearch");
                phone.Until(() => vm.HandList.Count == 1 && vm.HandList[0].HandId == 5001);
                Run(phone, "tap onShowMyLostHands");
                Run(phone, "tap btnSearch");
                phone.Until(() => vm.HandList.Count == 1 && vm.HandList[0].HandId == 5002);
                Run(phone, "tap blurryViewplu");
                Assert.Null(Top);
            }
        }

        ShowOtherProfileData OpenOther(List<string[]> commands)
        {
            // Profile of player2 at seat 3, player ID 1002; every command it raises is added to
            // the caller's list.
            var popup = new ShowOtherProfileData { PlayerName = "player2", PlayerID = "1002", SeatNo = 3, ProfileURL = "", objEmoji = 3, IsPageOpen = true };
            popup.PopupCommand += c => commands.Add(c);
            Open(popup);
            return popup;
        }

        [Fact]
        public void OtherProfile_NoteColourTagMuteSavedOnClose_ClearedNoteRemoved_ReportAndEmoji()
        {
            using (var phone = SignedInAtTable())
            {
                var colours = new List<string[]>();
                // SetPlayerNoteColor carries seat, colour and player ID, in that order, as the
                // assertions below show.
                MessagingCenter.Subscribe<App, string[]>(this, "SetPlayerNoteColor", (a, f) => colours.Add(f));
                var commands = new List<string[]>();
                OpenOther(commands);
                // The 33.3 % figure shows that the profile's statistics have arrived.
                phone.Until(() => Screen.Render().Contains("\"33.3 %\""));
                Assert.Contains("Label - \"player2\"", Run(phone, "show"));
                Run(phone, "tap FirstTap");
                Run(phone, "type ColorNote " + new string('x', 40));
                // The note entry keeps 30 of the 40 characters typed.
                Assert.Equal(30, phone.Find<Entry>("ColorNote").Text.Length);
                Run(phone, "tap chkMutePlayer");
                Run(phone, "tap reportPlayer");
                // Report opens a complaint popup above the profile, so two closes are needed.
                Assert.IsType<OtherUserComplaintData>(Top);
                Run(phone, "tap ImgClosePopup");
                Run(phone, "tap ImgClosePopup");
                Assert.Null(Top);
                // Closing saves the note under ID 1002 with the FirstTap colour #ff84ff, the
                // 30-character tag and mute on.
                var note = SettingsImplementationChanges.ObjPlayerNote["1002"];
                Assert.Equal(("#ff84ff", 30, true), (note.PlayerColorCode, note.PlayerTagText.Length, note.IsMutePlayer));
                Assert.Equal(new[] { "3", "#ff84ff", "1002" }, colours.Last());

                OpenOther(commands);
                // Full opacity on Tick1 marks the saved colour; tapping it again clears the
                // colour.
                Assert.Equal(1, phone.Find<Image>("Tick1").Opacity);
                Run(phone, "tap Tick1");
                Run(phone, "type ColorNote");
                Run(phone, "tap chkMutePlayer");
                Run(phone, "tap ImgClosePopup");
                // With the colour, tag and mute all cleared, closing removes the note and sends an
                // empty colour for seat 3.
                Assert.False(SettingsImplementationChanges.ObjPlayerNote.ContainsKey("1002"));
                Assert.Equal(new[] { "3", "", "1002" }, colours.Last());
                Assert.DoesNotContain("1002", SettingsImplementationChanges.PlayerNoteData);

                OpenOther(commands);
                // Emoji row 2 closes the popup and raises EMOJI with seat 3 and emoji 3, so rows
                // count from emoji 1.
                Run(phone, "tap EmojiItemList 2");
                Assert.Null(Top);
                Assert.Equal(new[] { "EMOJI", "3", "3", "" }, commands.Last());
                MessagingCenter.Unsubscribe<App, string[]>(this, "SetPlayerNoteColor");
            }
        }

        [Fact]
        public void Emoji_SentByTheTable_ReachesThePlayersAtIt()
        {
            using (var phone = SignedInAtTable())
            {
                var shown = new List<string[]>();
                MessagingCenter.Subscribe<App, string[]>(this, "ShowEmoji", (a, f) => shown.Add(f));
                // The EMOJI line comes back as ShowEmoji; only the first five fields are compared.
                Send("EMOJI\t101\t3\t3\t");
                phone.Until(() => shown.Count == 1);
                Assert.Equal(new[] { "EMOJI", "101", "3", "3", "3" }, shown[0].Take(5));
                MessagingCenter.Unsubscribe<App, string[]>(this, "ShowEmoji");
            }
        }

        [Fact]
        public void OwnProfile_CareerFigures_AvatarPickerOnlyForRealMoney_OwnEmoji()
        {
            using (var phone = SignedInAtTable())
            {
                var commands = new List<string[]>();
                var popup = new ShowOwnProfileData { PlayerName = "player1", PlayerID = "1001", objEmoji = 2, IsPageOpen = true };
                popup.PopupCommand += c => commands.Add(c);
                // With the play-money flag set, tapping the avatar leaves the profile on top; once
                // the flag is reset, the avatar picker opens.
                ModCommon.IsPlayMoneyUser = true;
                Open(popup);
                // The career figure 3 shows that the profile data has arrived.
                phone.Until(() => Screen.Render().Contains("Label - \"3\""));
                var screen = Run(phone, "show");
                foreach (var text in new[] { "\"player1\"", "Label - \"2\"", "Label - \"1\"" })
                    Assert.Contains(text, screen);
                Run(phone, "tap ImgPlayerAvatar");
                Assert.IsType<ShowOwnProfileData>(Top);
                ModCommon.IsPlayMoneyUser = false;
                Run(phone, "tap ImgPlayerAvatar");
                Assert.IsType<SetPlayerAvatarPopup>(Top);
                Run(phone, "tap ImgClosePopup");
                Run(phone, "tap OwnEmojiItemList 0");
                Assert.Null(Top);
                // Picking an own emoji closes the popup after raising exactly one command.
                Assert.Equal(new[] { "EMOJI", "2", "101", "ISOWNEMOJI" }, commands.Single());
            }
        }

        // ---- opened from the running table ----

        static bool Sent(Phone phone, string line) => phone.Server.Received.Any(r => r.EndsWith(">" + line));

        /// <summary>Mumbai opened from the cash games' lobby; the player sits at seat 1, a house player at seat 2.</summary>
        static Phone AtTheTable() => GameTableTests.AtTable(GameTableTests.Mumbai);

        /// <summary>Folds the player's hand (the menu opens outside the turn) and taps a Game Options opener.</summary>
        static void FromTheMenu(Phone phone, string tableId, string opener)
        {
            // Waits for the player's turn, folds and waits for the FOLD line, then opens the
            // settings menu and the requested opener.
            phone.Until(() => phone.Find<VisualElement>("PlayerActionButton").IsVisible);
            phone.Run("tap btnFold");
            phone.Until(() => Sent(phone, "TABLEACTION\t" + tableId + "\tFOLD\t0"));
            phone.Run("tap IconslideUpSettings");
            phone.Run("tap " + opener);
        }

        [Fact]
        public void Table_TableInfoOpener_ShowsThisTable()
        {
            using (var phone = AtTheTable())
            {
                // At a cash table the tournament-info opener is hidden.
                Assert.False(phone.Find<Label>("ImgTourneyInfo").IsVisible);
                FromTheMenu(phone, "101", "ImgTableInfo");
                Assert.IsType<GameTableInfoPopup>(Top);
                var screen = Run(phone, "show");
                foreach (var text in new[] { "\"Mumbai\"", "\"400.00\"", "\"2000.00\"", "\"5%\"", "\"HOLDEM\"" })
                    Assert.Contains(text, screen);
                Run(phone, "tap ImgConfirm");
                Assert.Null(Top);
            }
        }

        [Fact]
        public void Table_ExitOpener_LeavesTheTableWithTheStack()
        {
            using (var phone = AtTheTable())
            {
                FromTheMenu(phone, "101", "ImgExitTable");
                Assert.IsType<TableExitPopup>(Top);
                Run(phone, "tap ImgExit");
                // Exit returns to the cash lobby and the seat is emptied on the server.
                phone.Until(() => phone.Page is MisaZa.Views.Lobby.NewGameLobby && Sent(phone, "EXITTABLE\t101"));
                Assert.DoesNotContain(Me, phone.Server.Data.tables[0].seated);
                // 24990 is the 25000 start less the 10 the player put in before folding, which
                // Ravi won in a pot of 20.
                phone.Until(() => App.objMainUserViewModel.PlayerChip == 24990);
            }
        }

        [Fact]
        public void Table_TourneyInfoOpener_ShowsTheTournamentAsItPlays_Closes()
        {
            using (var phone = GameTableTests.AtTable(GameTableTests.OmahaHunt))
            {
                // The rebuy offered on sitting down and the add-on after the first hand are declined.
                phone.Run("tap ImgCancel");
                GameTableTests.Fold(phone, "T3");
                phone.Until(() => phone.Find<Label>("lblTourneyPopupHeader").Text == "Add on");
                phone.Run("tap ImgCancel");
                phone.Run("tap IconslideUpSettings");
                phone.Run("tap ImgTourneyInfo");
                // All 12 rows are awaited before the screen is rendered.
                phone.Until(() => (phone.Find<ListView>("TourneyInfoList")?.ItemsSource as System.Collections.IList)?.Count == 12);
                var screen = Run(phone, "show");
                // Stacks: player1 3400 at the table, player2's 2600 held there, the house players' 3000 each less or plus the pot of 100.
                foreach (var row in new[] { "Tournament ID :  | 502", "Type :  | OMAHA", "Limit :  | Pot Limit", "My Position :  | 1", "Current Level :  | 50/100",
                                            "Next Level :  | 100/200", "Places Paid :  | 1", "Prize Pool :  | 20000", "Highest Stack :  | 3400", "Average Stack :  | 3000" })
                    Assert.Contains(row, screen);
                Run(phone, "tap ImgClosePopup");
                Assert.Null(Top);
            }
        }

        [Fact]
        public void Table_HandHistoryOpener_ShowsTheHandJustPlayed()
        {
            using (var phone = AtTheTable())
            {
                FromTheMenu(phone, "101", "ImgHandHistory");
                // Hand 7002 is the hand just folded.
                phone.Until(() => Top is PlayerHandHistory && phone.Find<Label>("lblHandNumber")?.Text == "Hand Id : 7002");
                // Folded before the flop: one street, the big blind's uncalled 10 back to Ravi, a pot of 20.
                phone.Until(() => Rows(phone.Find<ListView>("LastHandDetailsListView")).Contains("Ravi | <ActionWIN> | 20 | 2.01K"));
                var rows = Rows(phone.Find<ListView>("LastHandDetailsListView"));
                Assert.Contains("Ravi | <ActionRETURN> | -10 | 1.99K", rows);
                // Pre-Flop is removed from the text first, so a match on Flop can come only from a
                // separate flop stage.
                Assert.DoesNotContain("Flop", rows.Replace("Pre-Flop", ""));
            }
        }

        [Fact]
        public void Table_HandReplayerOpener_ListsTheHandPlayed()
        {
            using (var phone = AtTheTable())
            {
                FromTheMenu(phone, "101", "ImgHandReplayer");
                Assert.IsType<SelectHandForVisualizer>(Top);
                // A search with the default filters finds hand 7002 with its pot of 20.
                Run(phone, "tap btnSearch");
                phone.Until(() => ((ViewHandListViewModel)Top.BindingContext).HandList.Any(h => h.HandId == 7002));
                Assert.Equal(20, ((ViewHandListViewModel)Top.BindingContext).HandList.Single(h => h.HandId == 7002).V_TotalPotAmount);
            }
        }

        [Fact]
        public void Table_OtherSeat_OpensTheProfile_NoteColourRecoloursTheSeat_EmojiShowsThere()
        {
            using (var phone = AtTheTable())
            {
                Run(phone, "tap Seat2");
                Assert.IsType<ShowOtherProfileData>(Top);
                Run(phone, "tap FirstTap");
                Run(phone, "tap ImgClosePopup");
                // FirstTap's colour recolours the seat's label once the profile closes.
                Assert.Equal(Color.FromHex("#ff84ff"), phone.Find<Label>("Seat2").TextColor);
                Run(phone, "tap Seat2");
                Run(phone, "tap EmojiItemList 2");
                // The emoji goes to the server from seat 2 as emoji 3, and seat 2's mover shows
                // it.
                phone.Until(() => Sent(phone, "EMOJI\t101\t2\t3\t") && Screen.Render().Contains("EmojiMover2 <Emoji3>"));
            }
        }

        [Fact]
        public void Table_OwnSeat_OpensTheOwnProfile_OwnEmojiShowsThere()
        {
            using (var phone = AtTheTable())
            {
                Run(phone, "tap Seat1");
                Assert.IsType<ShowOwnProfileData>(Top);
                Run(phone, "tap OwnEmojiItemList 0");
                // The own emoji goes to the server from seat 1 and shows on seat 1's mover.
                phone.Until(() => Sent(phone, "EMOJI\t101\t1\t101\tISOWNEMOJI") && Screen.Render().Contains("EmojiMover1 <OwnEmoji1>"));
            }
        }
    }
}
