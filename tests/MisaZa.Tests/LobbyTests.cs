using System.Collections.Generic;
using System.Linq;
using DeviceStandIn;
using DLToolkit.Forms.Controls;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.GameTables;
using MisaZa.ViewModels.Lobby;
using MisaZa.Views.GameTables;
using MisaZa.Views.GameTables.SubViews;
using MisaZa.Views.GlobalTournaments;
using MisaZa.Views.Lobby;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace MisaZa.Tests
{
    /// <summary>The game table's side of the join, as issue 7 gives it: it records the tables it is told to show.</summary>
    class TableControl : IMultiGameTable
    {
        /// <summary>
        /// Keeps items in call order, so a test can use Single to assert that exactly one table was
        /// handed over.
        /// </summary>
        public readonly List<GameLobbyViewModel.ActiveTableTabModel> Shown = new List<GameLobbyViewModel.ActiveTableTabModel>();
        /// <summary>
        /// The cast throws if the app passes anything other than an ActiveTableTabModel.
        /// </summary>
        public void NotifyMultiGameTableControl(object tableItem) => Shown.Add((GameLobbyViewModel.ActiveTableTabModel)tableItem);
    }

    /// <summary>
    /// Cash-lobby and tournament-lobby tests, all run as player1 unless a helper signs in someone
    /// else.
    /// </summary>
    public class LobbyTests
    {
        /// <summary>
        /// Received is a collection of whole lines, each prefixed by the sender and '&gt;', so
        /// Contains matches one exact line. For example, "JOINTABLE\t101\t" matches only a join
        /// with an empty password field, and only one sent by player1.
        /// </summary>
        static bool Sent(Phone phone, string line) => phone.Server.Received.Contains("player1@misaza.test>" + line);

        /// <summary>
        /// Tests first show an empty message, so an older toast cannot satisfy a later check.
        /// </summary>
        static string Toast() => Android.Widget.Toast.LastShown;

        /// <summary>
        /// Renders one row of a named list as text by applying the list's template to its item; the
        /// row's labels and image names are joined with " | ".
        /// </summary>
        static string Row(Phone phone, string list, int row)
        {
            var view = phone.Find<ListView>(list);
            // A FlowListView is also a ListView, so it is tested for first; its items and template
            // live in FlowItemsSource and FlowColumnTemplate instead of ItemsSource and
            // ItemTemplate.
            var items = view is FlowListView flow ? flow.FlowItemsSource : (System.Collections.IList)view.ItemsSource;
            return Screen.RowText(view is FlowListView f ? f.FlowColumnTemplate : view.ItemTemplate, view, items[row]);
        }

        /// <summary>
        /// Returns -1 when the list is not on screen or has no items source yet, so a wait such as
        /// Rows(...) == 2 keeps polling instead of throwing.
        /// </summary>
        static int Rows(Phone phone, string list)
        {
            var view = phone.Find<ListView>(list);
            var items = view is FlowListView flow ? flow.FlowItemsSource : (System.Collections.IList)view?.ItemsSource;
            return items?.Count ?? -1;
        }

        /// <summary>A new phone, with no popup left over from an earlier test.</summary>
        static Phone NewPhone()
        {
            var phone = new Phone();
            // The pops are not awaited; Settle runs the app until it is idle, so they finish
            // before the phone is used.
            PopupNavigation.Instance.PopAllAsync();
            Program.Settle();
            return phone;
        }

        /// <summary>
        /// When seatAt is given, player1 is written into seat 0 of that server table before
        /// sign-in, so the app starts with that seat already held. The method returns once both
        /// server tables, Mumbai and Delhi, are listed.
        /// </summary>
        static Phone GameLobby(string seatAt = null)
        {
            var phone = NewPhone();
            if (seatAt != null)
                phone.Server.Data.tables.Find(t => t.tableId == seatAt).seated[0] = "player1@misaza.test";
            phone.SignIn();
            phone.Run("tap lblGameLobby");
            phone.Until(() => Rows(phone, "TableList1") == 2);
            return phone;
        }

        /// <summary>
        /// Defaults to player1 and returns once the lobby lists its three tournaments.
        /// </summary>
        static Phone TourneyLobby(string email = "player1@misaza.test", string password = "secret1")
        {
            var phone = NewPhone();
            phone.SignIn(email, password);
            phone.Run("tap lblTourneyLobby");
            phone.Until(() => Rows(phone, "TourneyList1") == 3);
            return phone;
        }

        static void OpenDetails(Phone phone, int row)
        {
            // The tournament lobby can open a popup on entry; it is closed first so the tap
            // reaches the list.
            if (PopupNavigation.Instance.PopupStack.Count > 0) phone.Run("tap ImgCancel");
            phone.Run("tap TourneyList1 " + row);
            // A non-null name shows that the details have loaded, not just that the page is
            // visible.
            phone.Until(() => phone.Page is TournamentGameDetails && phone.Find<Label>("lblTourName").Text != null);
        }

        [Fact]
        public void GameLobby_ListsTheServersTablesWithFlagsAndGameIcons()
        {
            using (var phone = GameLobby())
            {
                // Icons follow the table's flags: Delhi carries the Omaha, bad-beat, private,
                // anonymous and run-it-twice icons that Mumbai lacks.
                Assert.Equal("<newrowbg> | Mumbai | <Icon_Holdem> | <Icon_Fast> | <Icon_Waiting> | 0 | 10/20 | 400/2K | 0/6", Row(phone, "TableList1", 0));
                Assert.Equal("<newrowbg> | Delhi | <Icon_Omaha> | <Icon_IsBadbeat> | <Icon_IsPrivate> | <Icon_IsAnonymous> | <Icon_Runittwice> | <Icon_Waiting> | 2 | 25/50 | 1K/5K | 0/9",
                    Row(phone, "TableList1", 1));
                // Delhi is the only Omaha table of the two, so the Omaha filter leaves one row.
                phone.Run("tap BtnOmaha");
                phone.Until(() => Rows(phone, "TableList1") == 1);
            }
        }

        [Fact]
        public void GameLobby_TapATable_SendsJoinTable()
        {
            using (var phone = GameLobby())
            {
                // Mumbai has no password, so the join line ends with an empty password field.
                phone.Run("tap TableList1 0");
                phone.Until(() => Sent(phone, "JOINTABLE\t101\t"));
            }
        }

        [Fact]
        public void GameLobby_PasswordTable_RefusesEmpty_TheServerRefusesWrong_ThenJoinsWithTheRightOne()
        {
            using (var phone = GameLobby())
            {
                phone.Run("tap TableList1 1");
                phone.Until(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is PasswordProtectedPanel);
                // Clears the last toast so the next assertion can pass only on a toast from this
                // tap.
                CustomToast.ShortMessage("");
                // The app itself refuses an empty password: a toast appears and no JOINTABLE line
                // is sent.
                phone.Run("tap ImgOK");
                Assert.Equal("Invalid Password !!!", Toast());
                Assert.DoesNotContain(phone.Server.Received, l => l.Contains("JOINTABLE"));
                phone.Run("type Password deuce");
                phone.Run("tap ImgOK");
                // A wrong password is sent to the server, which answers with the refusal; player1
                // stays off table 102.
                phone.Until(() => Toast() == "Wrong password.");
                Assert.True(Sent(phone, "JOINTABLE\t102\tdeuce"));
                Assert.DoesNotContain("player1@misaza.test", phone.Server.Data.tables.Find(t => t.tableId == "102").seated);
                // The row is tapped again to get the password panel for a second try.
                phone.Run("tap TableList1 1");
                phone.Until(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is PasswordProtectedPanel);
                phone.Run("type Password ace");
                phone.Run("tap ImgOK");
                phone.Until(() => Sent(phone, "JOINTABLE\t102\tace"));
                // A password the server accepts closes the panel.
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }

        [Fact]
        public void GameLobby_OneTableOverTheLimit_IsRefused()
        {
            // Two running tournament tables and a seat at Mumbai: the limit of 3 is reached.
            using (var phone = GameLobby(seatAt: "101"))
            {
                // Delhi is password-protected, yet no panel opens and nothing is sent, so the
                // table-limit check comes before the password panel.
                CustomToast.ShortMessage("");
                phone.Run("tap TableList1 1");
                phone.Until(() => Toast() == "You can play 3 tables at a time!!!");
                Assert.Empty(PopupNavigation.Instance.PopupStack);
                Assert.DoesNotContain(phone.Server.Received, l => l.Contains("JOINTABLE"));
            }
        }

        [Fact]
        public void TourneyLobby_Details_ShowTablesAndPlayers()
        {
            using (var phone = TourneyLobby())
            {
                // Row 1 is Omaha Hunt. Its player list fills after the name, so that list is
                // waited on separately.
                OpenDetails(phone, 1);
                phone.Until(() => Rows(phone, "PlayerList") == 2);
                Assert.Equal("Omaha Hunt", phone.Find<Label>("lblTourName").Text);
                Assert.Equal(1, Rows(phone, "TableList"));
                // Player rows give name, payout, ranking, table and chips; both players sit at T3,
                // the tournament's only table.
                Assert.Contains("player1 | Payout : 20000 | Ranking: 1 | Table ID : T3 | Chips: 3400", Row(phone, "PlayerList", 0));
                Assert.Contains("player2 | Payout : 0 | Ranking: 2 | Table ID : T3 | Chips: 2600", Row(phone, "PlayerList", 1));
            }
        }

        [Fact]
        public void Register_WithEachPayment_TakesTheFee_AndUnregisterGivesItBack()
        {
            using (var phone = TourneyLobby())
            {
                OpenDetails(phone, 0);
                var user = App.objMainUserViewModel;
                // Each tuple gives the payment label, the payment field expected in
                // REGISTERPLAYER, and the balances expected afterwards. Cash takes 1000 off 25000
                // chips, tourney chips take 500 off 1500, and a ticket leaves both balances
                // unchanged.
                var payments = new[] { ("LblPayCash", "CASH\t", 24000d, "1500"), ("LblTournyChips", "TCHIPS\t", 25000d, "1000"), ("LblUseTickets", "TICKET\tSunday Ticket", 25000d, "1500") };
                foreach (var (option, line, chips, tourneyChips) in payments)
                {
                    phone.Run("tap lblRegister");
                    // The option is tapped only once it is enabled in the registration popup.
                    phone.Until(() => phone.Find<Label>(option)?.IsEnabled == true);
                    phone.Run("tap " + option);
                    phone.Run("tap BtnOk");
                    // Registration is complete when Unregister shows and a CREDITINFO line has
                    // been sent; the balances are awaited on the next line.
                    phone.Until(() => phone.Find<Label>("lblUnregister").IsVisible && Sent(phone, "CREDITINFO"));
                    phone.Until(() => user.PlayerChip == chips && user.PlayerTourneyChips == tourneyChips);
                    Assert.True(Sent(phone, "REGISTERPLAYER\t501\t" + line));
                    Assert.Empty(PopupNavigation.Instance.PopupStack);
                    phone.Run("tap lblUnregister");
                    phone.Run("tap lblBtnConfirm");
                    // Unregistering returns the fee, so every payment ends at 25000 chips and 1500
                    // tourney chips.
                    phone.Until(() => phone.Find<Label>("lblRegister").IsVisible && user.PlayerChip == 25000 && user.PlayerTourneyChips == "1500");
                    Assert.True(Sent(phone, "UNREGISTERPLAYER\t501\tM"));
                    // The home page at the bottom of the stack shows the restored balance with a
                    // thousands separator.
                    Assert.Equal("25,000", phone.Page.Navigation.NavigationStack[0].FindByName<Label>("lblPlayerChip").Text);
                    // Empties the received queue so the Sent checks for the next payment cannot
                    // match lines left from this one.
                    while (phone.Server.Received.TryDequeue(out _)) { }
                }
                // The ticket used for the third payment is back among player1's tickets.
                Assert.Contains("Sunday Ticket", phone.Server.Data.playerTickets["player1@misaza.test"]);
            }
        }

        [Fact]
        public void Register_WithPointsThePlayerHasNot_IsRefused()
        {
            using (var phone = TourneyLobby())
            {
                // A refusal for too few VIP points leaves the 120 points, the open registration
                // popup and the server's registrations unchanged.
                OpenDetails(phone, 0);
                phone.Run("tap lblRegister");
                phone.Until(() => phone.Find<Label>("LblVIPPoints")?.IsEnabled == true);
                phone.Run("tap LblVIPPoints");
                phone.Run("tap BtnOk");
                phone.Until(() => Toast() == "Not enough VIP points.");
                Assert.Equal("120", App.objMainUserViewModel.VIPChips);
                Assert.IsType<TournamentRegistration>(PopupNavigation.Instance.PopupStack.Last());
                Assert.DoesNotContain(phone.Server.Data.tournaments[0].registered, e => e.email == "player1@misaza.test");
            }
        }

        [Fact]
        public void Register_Deposit_ClosesThePopupAndOpensTheCashier()
        {
            using (var phone = TourneyLobby())
            {
                // Deposit closes the registration popup as well as opening the cashier page.
                OpenDetails(phone, 0);
                phone.Run("tap lblRegister");
                phone.Until(() => Screen.Find("BtnDeposit") != null);
                phone.Run("tap BtnDeposit");
                phone.Until(() => phone.Page is MisaZa.Views.Cashier.CashierHomePage);
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }

        [Fact]
        public void Unregister_AfterTheStart_IsRefused()
        {
            using (var phone = TourneyLobby())
            {
                // Player1 is registered in Omaha Hunt, which has started. Unregister is shown, but
                // the server refuses it, and the registration and the 25000 chips stay as they
                // were.
                OpenDetails(phone, 1);
                phone.Until(() => phone.Find<Label>("lblUnregister").IsVisible);
                phone.Run("tap lblUnregister");
                phone.Run("tap lblBtnConfirm");
                phone.Until(() => Toast() == "The tournament has started.");
                Assert.Contains(phone.Server.Data.tournaments[1].registered, e => e.email == "player1@misaza.test");
                Assert.Equal(25000, App.objMainUserViewModel.PlayerChip);
            }
        }

        [Theory]
        [InlineData(0, "KNOCKOUT", "LblBountyPoolTxt", "5000", "LblBountyPlayerTxt")]
        [InlineData(1, "FIXED", "LblBountyPlayerTxt", "100", "LblBountyPoolTxt")]
        public void BountyInfo_ShowsThePoolForAKnockoutAndThePlayerBountyForAnother(int row, string type, string shown, string value, string hidden)
        {
            using (var phone = TourneyLobby())
            {
                OpenDetails(phone, row);
                phone.Run("tap ImgBountyInfo");
                phone.Until(() => phone.Find<Label>("LblBountyTypeTxt")?.Text == type);
                Assert.Equal(value, phone.Find<Label>(shown).Text);
                Assert.True(phone.Find<Label>(shown).IsVisible);
                Assert.False(phone.Find<Label>(hidden).IsVisible);
            }
        }

        [Fact]
        public void Filter_ShowsTheIconLegend_AndResetClosesIt()
        {
            using (var phone = TourneyLobby())
            {
                // Closes the popup the lobby opens on entry so the filter button can be tapped.
                phone.Run("tap ImgCancel");
                phone.Run("tap BtnFilter");
                var filters = phone.Find<View>("TourneyFilterOption");
                Assert.True(filters.IsVisible);
                Assert.NotNull(phone.Find<Grid>("MainLobbyAllFilters"));
                phone.Run("tap lblFilterReset");
                // The same View instance is checked, so Reset hides the panel rather than
                // replacing it.
                Assert.False(filters.IsVisible);
            }
        }
    }
}

namespace MisaZa.Tests
{
    /// <summary>
    /// Active-tables tab tests, and tests of running tournament tables opened, left and closed from
    /// it.
    /// </summary>
    public class ActiveTableTests
    {
        /// <summary>
        /// Returns -1 while the flow list has no items source.
        /// </summary>
        static int Rows(Phone phone) => phone.Find<FlowListView>("ActiveTableList").FlowItemsSource?.Count ?? -1;

        static GameLobbyViewModel.ActiveTableTabModel Item(Phone phone, int row) =>
            (GameLobbyViewModel.ActiveTableTabModel)phone.Find<FlowListView>("ActiveTableList").FlowItemsSource[row];

        /// <summary>
        /// Seats the account at seat 2 of the first server table before sign-in. It also installs
        /// the recording control and resets IsGameTableOpen, both statics that outlive a test.
        /// </summary>
        static Phone ActiveTables(string email, string password, TableControl control)
        {
            var phone = new Phone();
            PopupNavigation.Instance.PopAllAsync();
            ModCommon.ImplemultiTable = control;
            ModCommon.IsGameTableOpen = false;
            phone.Server.Data.tables[0].seated[2] = email;
            phone.SignIn(email, password);
            return phone;
        }

        [Fact]
        public void ActiveTab_ListsThePlayersTables_AndATapOpensOne()
        {
            var control = new TableControl();
            bool shown = false;
            // The subscription captures the flag the app sends with ShowTableGameTable. It is
            // removed after the phone is disposed so that no later test reaches this lambda.
            MessagingCenter.Subscribe<App, bool>(this, "ShowTableGameTable", (app, show) => shown = show);
            using (var phone = ActiveTables("player1@misaza.test", "secret1", control))
            {
                phone.Run("tap lblActiveTables");
                phone.Until(() => Rows(phone) == 3);
                // Three rows: cash table 101, seated in setup, plus T3 and T4, the tables of
                // player1's two running tournaments.
                Assert.Equal(new[] { "101", "T3", "T4" }, Enumerable.Range(0, 3).Select(i => Item(phone, i).tableid));
                Assert.Contains("Mumbai | Blinds : 10/20", Screen.RowText(phone.Find<FlowListView>("ActiveTableList").FlowColumnTemplate, phone.Page, Item(phone, 0)));
                phone.Run("tap ActiveTableList 1");
                phone.Until(() => shown);
                // Tapping T3 hands exactly one item to the control, carrying T3's tournament id.
                Assert.Equal("502", control.Shown.Single().Tournamentid);
            }
            MessagingCenter.Unsubscribe<App, bool>(this, "ShowTableGameTable");
        }

        [Fact]
        public void WatcherTab_ListsAWatchedTable_AndItsCloseTakesItOff()
        {
            var control = new TableControl();
            using (var phone = ActiveTables("player2@misaza.test", "secret2", control))
            {
                phone.Run("tap lblTourneyLobby");
                // Player2 also gets a popup on entering the lobby; it is awaited before being
                // closed.
                phone.Until(() => PopupNavigation.Instance.PopupStack.Count == 1);
                phone.Run("tap ImgCancel");
                phone.Run("tap TourneyList1 2");
                phone.Until(() => (phone.Find<ListView>("TableList").ItemsSource as System.Collections.IList)?.Count == 1);
                // Opening a tournament table from the details page hands the control a watcher
                // item.
                phone.Run("tap TableList 0");
                Assert.True(control.Shown.Single().IsWatcher);
                phone.Run("back");
                phone.Run("back");
                phone.Run("tap lblActiveTables");
                phone.Run("tap lblWatcherTab");
                // The watched table appears under the Watcher tab, tagged with its tournament id.
                phone.Until(() => Rows(phone) == 1 && Item(phone, 0).Tournamentid == "503");
                // The empty-list label stays hidden while a row exists and shows again once the
                // close box empties the list.
                Assert.False(phone.Find<Label>("lblActiveTable").IsVisible);
                phone.Run("tap OnCloseTable 0");
                phone.Until(() => Rows(phone) == 0 && phone.Find<Label>("lblActiveTable").IsVisible);
            }
        }

        /// <summary>Player1, with no table open, ticks both running tournaments in the popup and joins them.</summary>
        static Phone JoinBothRunningTourneys()
        {
            var phone = new Phone();
            PopupNavigation.Instance.PopAllAsync();
            phone.SignIn();
            phone.Run("tap lblTourneyLobby");
            // With no table open, entering the lobby brings up the running-tournament popup.
            // Joining with nothing ticked only shows a toast.
            phone.Until(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is AutoPopupTournament);
            CustomToast.ShortMessage("");
            phone.Run("tap ImgJoin");
            Assert.Equal("Please select tournament to join!", Android.Widget.Toast.LastShown);
            // Ticks both listed running tournaments before joining.
            phone.Run("tap ActiveTourneyList 0");
            phone.Run("tap ActiveTourneyList 1");
            phone.Run("tap ImgJoin");
            return phone;
        }

        [Fact]
        public void RunningTourneys_BothTablesAreAmongTheOpenOnes_SoBothOpen()
        {
            using (var phone = JoinBothRunningTourneys())
            {
                // Both tables open together in the multi-table view, and the order of ids is not
                // fixed, so they are sorted.
                phone.Until(() => MultiGameTable.Current.OpenTableIds.Count == 2 && phone.Page is GameTable);
                Assert.Equal(new[] { "T3", "T4" }, MultiGameTable.Current.OpenTableIds.OrderBy(t => t));
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }

        /// <summary>Exits the table shown of the two, goes to the active tables and gives the row of the one still open.</summary>
        static int LeaveTheShownTable(Phone phone, out string open)
        {
            // Back from the table, then exit the one shown. The other stays open, so OpenTableIds
            // holds a single id, which is returned as open and located in the active list to give
            // its row.
            phone.Until(() => MultiGameTable.Current.OpenTableIds.Count == 2 && phone.Page is GameTable);
            phone.Run("back");
            phone.Run("tap ImgExit");
            string id = open = MultiGameTable.Current.OpenTableIds.Single();
            phone.Run("back");
            phone.Run("tap lblActiveTables");
            phone.Until(() => Rows(phone) == 2);
            return Enumerable.Range(0, 2).Single(i => Item(phone, i).tableid == id);
        }

        [Fact]
        public void TableLeftForAnother_OpenedAgain_ShowsTheHandAsItStands_AndPlaysOn()
        {
            using (var phone = JoinBothRunningTourneys())
            {
                // Reopens the still-open table from the active-tables tab at the row just found.
                GameTableTests.Open(phone, ("lblActiveTables", LeaveTheShownTable(phone, out _)));
                var table = (GameTablesViewModel)phone.Page.BindingContext;
                phone.Until(() => phone.Find<VisualElement>("PlayerActionButton").IsVisible);
                // One of the ten seats' chip stacks equals the big blind, which shows the hand
                // resumed as it stood.
                Assert.Contains(Enumerable.Range(1, 10), i => phone.Find<CSTPlayerChip>("PlayerChip" + i).PlayerChipValue == table.BigBlind);
                phone.Run("tap btnCall");
                // After the call, the main pot is above zero and the action buttons return for the
                // next decision.
                phone.Until(() => phone.Find<CSTPlayerChip>("MainPot").PlayerChipValue > 0 && phone.Find<VisualElement>("PlayerActionButton").IsVisible);
            }
        }

        [Fact]
        public void CloseBox_ClosesTheOpenTableOfItsCard_AndLeavesItOnTheServer()
        {
            using (var phone = JoinBothRunningTourneys())
            {
                // Closing from the card empties the set of open tables and sends EXITTABLE for
                // that table id.
                phone.Run("tap OnCloseTable " + LeaveTheShownTable(phone, out string open));
                phone.Until(() => MultiGameTable.Current.OpenTableIds.Count == 0);
                Assert.Contains("player1@misaza.test>EXITTABLE\t" + open, phone.Server.Received);
            }
        }
    }
}
