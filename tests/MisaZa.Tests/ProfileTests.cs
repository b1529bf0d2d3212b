/*
 * Drives the signed-in app through scripted taps on a phone object to check the profile area: the
 * settings menu and its sound, theme, chat and language popups, the contact and feedback popups,
 * and the career page. Assertions read the popup stack, list rows rendered as text, sounds
 * recorded as played, and the static SettingsImplementationChanges fields, which hold the saved
 * settings and are shared by every test. Some tests set one of those fields first, so a popup
 * opens on a known state. Each test gets a phone from SignedIn, which empties the popup stack
 * before signing in, and Dispose empties it again afterwards.
 */
using System;
using System.Linq;
using Android.Widget;
using MisaZa.UtilityClasses;
using MisaZa.Views.Career;
using MisaZa.Views.Profile;
using Plugin.SimpleAudioPlayer;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace MisaZa.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so the popup stack is
    /// cleared between tests.
    /// </summary>
    public class ProfileTests : IDisposable
    {
        /// <summary>Each test starts and ends with no popup on the screen.</summary>
        public void Dispose() => PopupNavigation.Instance.PopAllAsync();

        /// <summary>
        /// Builds a phone, clears leftover popups, then signs in with the given account. The
        /// defaults are the account that the logout, feedback and contact assertions expect.
        /// Callers dispose the phone through using.
        /// </summary>
        static Phone SignedIn(string email = "player1@misaza.test", string password = "secret1")
        {
            var phone = new Phone();
            // This runs before SignIn, so only popups opened after sign-in are on the stack.
            PopupNavigation.Instance.PopAllAsync();
            phone.SignIn(email, password);
            return phone;
        }

        /// <summary>
        /// The last page on the popup stack is the visible one. This is null when the stack is
        /// empty, so an IsType check then fails instead of throwing.
        /// </summary>
        static PopupPage Top => PopupNavigation.Instance.PopupStack.LastOrDefault();

        /// <summary>
        /// Finds the list by name, turns each item into one line through the list's item template,
        /// and joins the lines with newlines. A list whose ItemsSource is still null gives an empty
        /// string, so the Until loops that wait for data keep polling until rows arrive.
        /// </summary>
        static string Rows(string list) => string.Join("\n", ((ListView)DeviceStandIn.Screen.Find(list)) is var l && l.ItemsSource != null
            ? l.ItemsSource.Cast<object>().Select(i => DeviceStandIn.Screen.RowText(l.ItemTemplate, l, i)) : new string[0]);

        /// <summary>The rows of a tick list whose tick shows, e.g. "0" or "2,3".</summary>
        static string Ticked(DLToolkit.Forms.Controls.FlowListView list) => string.Join(",", list.FlowItemsSource.Cast<ViewModels.Profile.TickItem>()
            .Select((item, i) => item.ImageOpacity2 == 1 ? i.ToString() : null).Where(i => i != null));

        /// <summary>The swatch list of a chat colour picker (the pickers' lists share a name, so it is found through its picker).</summary>
        static DLToolkit.Forms.Controls.FlowListView Swatches(Phone phone, string picker) =>
            phone.Find<ContentView>(picker).Content.LogicalChildren.OfType<DLToolkit.Forms.Controls.FlowListView>().Single();

        /// <summary>
        /// Opens the settings menu and taps a row, which leaves two popups with the menu
        /// underneath. Row indexes follow the order checked in the first test: 1 is sound, 2 theme,
        /// 5 language and 7 chat.
        /// </summary>
        static void OpenSettings(Phone phone, int row)
        {
            phone.Run("tap lblOpenSettings");
            phone.Run("tap SettingsMenu " + row);
        }

        /// <summary>Closes the settings and opens Mumbai from the cash-game lobby.</summary>
        static void OpenTable(Phone phone)
        {
            // Callers have just saved, which leaves the settings menu on top, so this tap closes
            // it.
            phone.Run("tap ImgClosePopup");
            phone.Run("tap lblGameLobby");
            // Waits until the lobby list holds that table, then taps row 0, so the table has to be
            // the first row.
            phone.Until(() => Rows("TableList1").Contains("Mumbai"));
            phone.Run("tap TableList1 0");
            // Waits for the game table page and a visible action button, so the table taps that
            // follow reach live controls.
            phone.Until(() => phone.Page is Views.GameTables.GameTable && phone.Find<VisualElement>("PlayerActionButton").IsVisible);
        }

        /// <summary>
        /// Checks that the menu has nine rows, that a double tap on each row opens its popup only
        /// once, and that closing the popup returns to the menu.
        /// </summary>
        [Fact]
        public void SettingsMenu_EachRowOpensItsPopupOnce_AndCloses()
        {
            using (var phone = SignedIn())
            {
                phone.Run("tap lblOpenSettings");
                // Splitting the joined rows gives one entry per row.
                Assert.Equal(9, Rows("SettingsMenu").Split('\n').Length);
                // Each array index is the menu row that should open that popup type.
                var opened = new[] { typeof(GeneralSettingPopupPage), typeof(SoundSettingPopupPage), typeof(ThemeSettingPopupPage), typeof(Changepassword),
                    typeof(GameSettingPopupPage), typeof(LanguagePopup), typeof(SwitchAccountPopup), typeof(ChatSettingPopup), typeof(BindMailBox) };
                for (int row = 0; row < 9; row++)
                {
                    // A quick double tap: the second lands before the popup is up.
                    Assert.Null(DeviceStandIn.Screen.Run("tap SettingsMenu " + row));
                    phone.Run("tap SettingsMenu " + row);
                    // A count of two means the menu plus a single copy of the row's popup, so the
                    // double tap did not push a duplicate.
                    Assert.Equal(2, PopupNavigation.Instance.PopupStack.Count);
                    Assert.IsType(opened[row], Top);
                    // Closing the row popup must leave the menu on top for the next row.
                    phone.Run("tap ImgClosePopup");
                    Assert.IsType<SettingPopup>(Top);
                }
                // Closing the menu empties the stack.
                phone.Run("tap ImgClosePopup");
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }

        [Fact]
        public void Sound_ShowsSavedState_TogglesPreviewsSavesResets()
        {
            using (var phone = SignedIn())
            {
                // Setting the bet flag before opening checks that the popup reads the saved value
                // into the bet row.
                SettingsImplementationChanges.IsPlayerBet = true;
                OpenSettings(phone, 1);
                Assert.Contains("Bet | <RadioBtn2>", Rows("SoundList"));
                // Rows 0 and 6 are toggled. The preview on row 6 must record the bet sound as the
                // last thing played.
                phone.Run("tap SoundList 0");
                phone.Run("tap SoundList 6");
                phone.Run("tap OnSoundClick 6");
                Assert.Equal("BET.mp3@1", CrossSimpleAudioPlayer.Played.Last());
                // Save writes the toggles to the shared fields: turn end on, player bet off and
                // mute-all still off. It then shows the toast and returns to the menu.
                phone.Run("tap lblSaveButton");
                Assert.True(SettingsImplementationChanges.IsTurnEnd);
                Assert.False(SettingsImplementationChanges.IsPlayerBet);
                Assert.False(SettingsImplementationChanges.IsMuteAll);
                Assert.Equal("Sound settings saved successfully!!!", Toast.LastShown);
                Assert.IsType<SettingPopup>(Top);

                // Reopens the sound popup and works the mute images. No row may show the first
                // radio token afterwards.
                phone.Run("tap SettingsMenu 1");
                phone.Run("tap RB_MuteImage1");
                Assert.DoesNotContain("<RadioBtn1>", Rows("SoundList"));
                phone.Run("tap RB_MuteImage");
                // Reset writes mute-all true and a max volume of "1" straight to the fields, with
                // no Save. It also shows the mute image at full opacity.
                phone.Run("tap ImgSoundReset");
                Assert.True(SettingsImplementationChanges.IsMuteAll);
                Assert.Equal("1", SettingsImplementationChanges.MaxVolume);
                Assert.Equal(1, phone.Find<Image>("RB_MuteImage").Opacity);
                Assert.DoesNotContain("<RadioBtn1>", Rows("SoundList"));
                // The back button closes only the sound popup.
                phone.Run("back");
                Assert.IsType<SettingPopup>(Top);
            }
        }

        /// <summary>
        /// Turns off the sound on row 3 and saves. At the table, a call must then play a fixed
        /// sequence that leaves it out.
        /// </summary>
        [Fact]
        public void Sound_ChipMoveSwitchedOff_IsNotPlayedAtTheTable()
        {
            using (var phone = SignedIn())
            {
                OpenSettings(phone, 1);
                phone.Run("tap SoundList 3");
                phone.Run("tap lblSaveButton");
                // The count is taken after saving, so only sounds played at the table are
                // compared.
                int before = CrossSimpleAudioPlayer.Played.Count;
                OpenTable(phone);
                phone.Run("tap btnCall");
                phone.Until(() => CrossSimpleAudioPlayer.Played.Count >= before + 6);
                // Each recorded entry is cut at its first dot, so only the file names are
                // compared.
                Assert.Equal("CARDSHUFF DEALCARD YOURTURN ENDTURN CHECK DEALCARD", string.Join(" ", CrossSimpleAudioPlayer.Played.Skip(before).Take(6).Select(s => s.Split('.')[0])));
            }
        }

        /// <summary>
        /// Saving right after a reset must store the reset values, not the values from before it.
        /// </summary>
        [Fact]
        public void Sound_SaveAfterReset_KeepsTheReset()
        {
            using (var phone = SignedIn())
            {
                OpenSettings(phone, 1);
                phone.Run("tap ImgSoundReset");
                phone.Run("tap lblSaveButton");
                Assert.True(SettingsImplementationChanges.IsMuteAll);
                Assert.True(SettingsImplementationChanges.IsPlayerBet);
            }
        }

        [Fact]
        public void Theme_ShowsSavedChoices_SavesPicksAndResets()
        {
            using (var phone = SignedIn())
            {
                // A preset face-card deck makes the face list open with index 1 ticked. The
                // expected "0/1/2" means table row 0, face row 1 and back row 2.
                SettingsImplementationChanges.CARDDECK = "facecards2";
                int themeChanges = 0;
                // Counts ChangeTableTheme messages from App. A save must send exactly one.
                MessagingCenter.Subscribe<App>(this, "ChangeTableTheme", _ => themeChanges++);
                OpenSettings(phone, 2);
                var theme = (ThemeSettingPopupPage)Top;
                // This local function hides the static Ticked, finds a tick list by name, and
                // calls the static one through the class name.
                string Ticked(string list) => ProfileTests.Ticked(phone.Find<DLToolkit.Forms.Controls.FlowListView>(list));
                Assert.Equal("0/1/2", Ticked("TableItemList") + "/" + Ticked("FaceCardItemList") + "/" + Ticked("BackCardItemList"));
                // Picks index 3, 0 and 1. The saved names below show that index n maps to the name
                // ending in n+1, for example 3 maps to GameTable4.
                phone.Run("tap TableItemList 3");
                phone.Run("tap FaceCardItemList 0");
                phone.Run("tap BackCardItemList 1");
                phone.Run("tap lblSaveButton");
                Assert.Equal("GameTable4/facecards1/backcard2", SettingsImplementationChanges.TABLENAME + "/" + SettingsImplementationChanges.CARDDECK + "/" + SettingsImplementationChanges.BACKCARDNAME);
                Assert.Equal(1, themeChanges);
                Assert.IsType<SettingPopup>(Top);

                phone.Run("tap SettingsMenu 2");
                // Each section's reset image writes only that section, at once. After the table
                // reset the table is GameTable1 and the cards keep their saved values.
                phone.Run("tap tableResetImage");
                Assert.Equal("GameTable1/facecards1/backcard2", SettingsImplementationChanges.TABLENAME + "/" + SettingsImplementationChanges.CARDDECK + "/" + SettingsImplementationChanges.BACKCARDNAME);
                phone.Run("tap faceCardResetImage");
                // Picking back card 3 and then resetting the back section gives backcard3, shown
                // with the tick on index 2.
                phone.Run("tap BackCardItemList 3");
                phone.Run("tap backCardResetImage");
                Assert.Equal("backcard3", SettingsImplementationChanges.BACKCARDNAME);
                Assert.Equal("2", Ticked("BackCardItemList"));
                // The table name is set directly to show that reset-all writes GameTable1 whatever
                // the field holds. The back card stays backcard3.
                SettingsImplementationChanges.TABLENAME = "GameTable2";
                phone.Run("tap resetAllImage");
                Assert.Equal("GameTable1/facecards1/backcard3", SettingsImplementationChanges.TABLENAME + "/" + SettingsImplementationChanges.CARDDECK + "/" + SettingsImplementationChanges.BACKCARDNAME);
                Assert.Equal("Theme settings Reset successfully!!!", Toast.LastShown);
                phone.Run("tap ImgClosePopup");
                Assert.IsType<SettingPopup>(Top);
                // Unsubscribes so later tests' theme messages don't reach this counter.
                MessagingCenter.Unsubscribe<App>(this, "ChangeTableTheme");
            }
        }

        /// <summary>
        /// Saves table 3, face 1 and back 0. It then checks that a table opened afterwards uses
        /// them for its background and dealt cards, and for the face cards in hand history.
        /// </summary>
        [Fact]
        public void Theme_Saved_ReachesTheImagesOfTheTableOpenedThen()
        {
            using (var phone = SignedIn())
            {
                OpenSettings(phone, 2);
                phone.Run("tap TableItemList 3");
                phone.Run("tap FaceCardItemList 1");
                phone.Run("tap BackCardItemList 0");
                phone.Run("tap lblSaveButton");
                OpenTable(phone);
                Assert.Equal("GameTable4/backcard1", ((FileImageSource)phone.Page.BackgroundImageSource).File + "/" + ((FileImageSource)phone.Find<Image>("DealCards1").Source).File);
                phone.Run("tap btnFold");
                phone.Run("tap IconslideUpSettings");
                phone.Run("tap ImgHandHistory");
                // Hand history opens as a popup. The test waits for it, then waits for the row
                // holding 7002 before reading the first row.
                phone.Until(() => Top is Views.CocossharpGameTable.POPUPPAGES.PlayerHandHistory);
                phone.Run("tap OnClickHandHistoryImage");
                phone.Until(() => Rows("HandHistoryListview").Contains("7002"));
                Assert.StartsWith("<HandCardsBG> | <facecards2_card_", Rows("HandHistoryListview"));
            }
        }

        /// <summary>
        /// Each colour picker opens its swatch slide, and choosing a swatch hides the slide and
        /// colours the picker. Save stores the colours, font size and emoticon flag. Reset restores
        /// defaults, and leaving with LblBack discards unsaved ticks.
        /// </summary>
        [Fact]
        public void Chat_PickersChangeTheShownValues_SaveStores_ResetAndBackRestoreTheTicks()
        {
            using (var phone = SignedIn())
            {
                OpenSettings(phone, 7);
                var chat = (ChatSettingPopup)Top;
                Assert.Equal(Color.FromHex("#FFFFFF"), phone.Find<RoundedBox>("DealerChatPicker").BackgroundColor);
                // The swatches are tapped as ColorItemList for every picker, so each pick lands in
                // the slide that is open.
                phone.Run("tap DealerChatPicker");
                Assert.True(phone.Find<View>("ColorPickerSlide1").IsVisible);
                phone.Run("tap ColorItemList 3");
                Assert.False(phone.Find<View>("ColorPickerSlide1").IsVisible);
                Assert.Equal(Color.FromHex("#03A9F4"), phone.Find<RoundedBox>("DealerChatPicker").BackgroundColor);
                phone.Run("tap PlayerChatPicker");
                phone.Run("tap ColorItemList 4");
                Assert.Equal(Color.FromHex("#E91E63"), phone.Find<RoundedBox>("PlayerChatPicker").BackgroundColor);
                phone.Run("tap WinningTextPicker");
                phone.Run("tap ColorItemList 5");
                Assert.Equal(Color.FromHex("#FF5722"), phone.Find<RoundedBox>("WinningTextPicker").BackgroundColor);
                // Picks the small font and disables emoticons. The Check image at opacity 1 shows
                // the emoticon box as ticked.
                phone.Run("tap FontSizePicker");
                phone.Run("tap OnItemSmallClick");
                phone.Run("tap lblDisableEmo");
                Assert.Equal(1, phone.Find<Image>("Check").Opacity);
                // Colours are stored as hex strings, the font size by name and the emoticon flag
                // as a bool.
                phone.Run("tap lblSaveButton");
                Assert.Equal("#03A9F4/#E91E63/#FF5722/Small/True", string.Join("/", SettingsImplementationChanges.DealerChatColor, SettingsImplementationChanges.PlayerChatColor,
                    SettingsImplementationChanges.WinningTextColor, SettingsImplementationChanges.ChatFontSize, SettingsImplementationChanges.IsDisableEmoticons));
                Assert.IsType<SettingPopup>(Top);

                // Reopening must show the saved dealer colour, not the default.
                phone.Run("tap SettingsMenu 7");
                Assert.Equal(Color.FromHex("#03A9F4"), phone.Find<RoundedBox>("DealerChatPicker").BackgroundColor);
                // Reset writes the defaults to the fields at once and puts the ticks back on
                // swatches 0, 1 and 2, one for each slide.
                phone.Run("tap resetImage");
                Assert.Equal("#FFFFFF/#F7C639/#4CAF50/Medium/False", string.Join("/", SettingsImplementationChanges.DealerChatColor, SettingsImplementationChanges.PlayerChatColor,
                    SettingsImplementationChanges.WinningTextColor, SettingsImplementationChanges.ChatFontSize, SettingsImplementationChanges.IsDisableEmoticons));
                Assert.Equal(Color.FromHex("#FFFFFF"), phone.Find<RoundedBox>("DealerChatPicker").BackgroundColor);
                Assert.Equal("0/1/2", Ticked(Swatches(phone, "ColorPickerSlide1")) + "/" + Ticked(Swatches(phone, "ColorPickerSlide2")) + "/" + Ticked(Swatches(phone, "ColorPickerSlide3")));
                // Swatch 4 is picked and the popup left with LblBack. On reopening, the player
                // slide still ticks index 1, so the unsaved pick was dropped.
                phone.Run("tap PlayerChatPicker");
                phone.Run("tap ColorItemList 4");
                phone.Run("tap LblBack");
                phone.Run("tap SettingsMenu 7");
                Assert.Equal("1", Ticked(Swatches(phone, "ColorPickerSlide2")));
                phone.Run("tap ImgClosePopup");
                Assert.IsType<SettingPopup>(Top);
            }
        }

        /// <summary>
        /// Tapping the Hindi label stores "hi" at once and asks for confirmation. Yes must log the
        /// account out on the server, disconnect the socket and request quit.
        /// </summary>
        [Fact]
        public void Language_YesLogsOutClosesTheSocketAndTheApp()
        {
            using (var phone = SignedIn())
            {
                OpenSettings(phone, 5);
                phone.Run("tap lblHinLang");
                Assert.Equal("hi", SettingsImplementationChanges.Lang);
                Assert.IsType<ConfirmLanguageSetting>(Top);
                phone.Run("tap ImgYes");
                // The quit comes after the tap, so the test polls for it.
                phone.Until(() => Forms.QuitRequested);
                Assert.Contains("player1@misaza.test>LOGOUT", phone.Server.Received);
                Assert.False(App.objMainUserViewModel.objAsyncSocketClient.IsConnected);
            }
        }

        /// <summary>
        /// No returns to the language list. Closing the confirm popup and then the language list
        /// leaves the menu on top, with no quit and no logout sent.
        /// </summary>
        [Fact]
        public void Language_BackAndClose_KeepTheAppOpen()
        {
            using (var phone = SignedIn())
            {
                OpenSettings(phone, 5);
                phone.Run("tap lblEngLang");
                phone.Run("tap ImgNo");
                Assert.IsType<LanguagePopup>(Top);
                phone.Run("tap lblEngLang");
                phone.Run("tap ImgClosePopup");
                phone.Run("tap ImgClosePopup");
                Assert.IsType<SettingPopup>(Top);
                Assert.False(Forms.QuitRequested);
                Assert.DoesNotContain("player1@misaza.test>LOGOUT", phone.Server.Received);
            }
        }

        /// <summary>
        /// Runs once for each account. The expected email address depends on which account signed
        /// in.
        /// </summary>
        [Theory]
        [InlineData("player3@misaza.test", "secret3", "mailto:info@cardroom.example")]
        [InlineData("player1@misaza.test", "secret1", "mailto:care@cardroom.example")]
        public void Contact_ShowsVersion_AndOpensTheAddressesOfTheAccountsKind(string email, string password, string mail)
        {
            using (var phone = SignedIn(email, password))
            {
                // Drains any URIs left in the queue, so the comparison sees only the four opened
                // here.
                while (Forms.OpenedUris.TryDequeue(out _)) { }
                phone.Run("tap lblOpenContact");
                // The version label is "V " followed by the current version.
                Assert.Equal("V " + ModCommon.CurrentVersion, phone.Find<Label>("lblVersionNumber").Text);
                phone.Run("tap ImgEmail");
                phone.Run("tap lblPokerEmail");
                phone.Run("tap ImgFacebook");
                phone.Run("tap ImgTwitter");
                // Both email taps open the same address, followed by the two social pages in tap
                // order.
                Assert.Equal(new[] { mail, mail, "https://www.facebook.com/examplecardroom/", "https://twitter.com/examplecardroom" },
                    Forms.OpenedUris.Select(u => u.ToString()));
                phone.Run("tap ImgClosePopup");
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }

        /// <summary>
        /// The feedback list must hold only the signed-in user's records. Row 1 opens a detail
        /// popup that shows the category as its header and the record's text.
        /// </summary>
        [Fact]
        public void Feedback_ListsTheUsersRecords_AndOpensTheDetail()
        {
            using (var phone = SignedIn())
            {
                phone.Run("tap lblOpenFeedback");
                // The list loads after the tap, so the test waits for its ItemsSource before
                // reading rows.
                phone.Until(() => phone.Find<ListView>("FeedBackListView").ItemsSource != null);
                string rows = Rows("FeedBackListView");
                Assert.Contains("player1@misaza.test | Suggestion", rows);
                Assert.Contains("player1@misaza.test | Complaint", rows);
                // No Payment record is listed.
                Assert.DoesNotContain("Payment", rows);
                phone.Run("tap FeedBackListView 1");
                Assert.Equal("Complaint", phone.Find<Label>("lblTourneyPopupHeader").Text);
                Assert.Contains("Label - \"The table froze during a hand.\"", DeviceStandIn.Screen.Render());
                // The first close returns to the list. The second clears every popup.
                phone.Run("tap ImgClosePopup");
                Assert.IsType<FeedbackRecordList>(Top);
                phone.Run("tap ImgClosePopup");
                Assert.Empty(PopupNavigation.Instance.PopupStack);
            }
        }

        /// <summary>
        /// The career page lists sessions for the chosen game. Each menu choice raises one
        /// ClubItemClicked key in tap order, and a tournament choice can show a single row.
        /// </summary>
        [Fact]
        public void Career_EachChoiceShowsTheSessionsOfThatGame()
        {
            using (var phone = SignedIn())
            {
                phone.Run("tap lblOpenCareer");
                Assert.IsType<Career>(phone.Page);
                phone.Until(() => Rows("SessionList").Contains("S5001"));
                // The two rows are compared in the order the list shows them.
                Assert.Equal("03/12/2026 | S5007 | 18 | -120.00\n01/12/2026 | S5001 | 42 | 350.50", Rows("SessionList"));
                string[] choices = { "OnCashGameTexasClick", "OnCashGameOmahaClick", "OnCashGameTexasRITClick", "OnCashGameOmahaRITClick", "OnCashGameOmaha5CardClick",
                    "OnCashGameOmahaRIT5CardClick", "OnGlobalSNGClick", "OnGlobalMTTClick" };
                string[] keys = { "CashGameTexas", "CashGameOmaha", "CashGameTexasRTI", "CashGameOmahaRTI", "CashGameOmaha5Card", "CashGameOmahaRIT5Card", "GlobalSNG", "GlobalMTT" };
                var raised = new System.Collections.Generic.List<string>();
                // Records every key the menu raises, so the order can be compared with the keys
                // array.
                phone.Find<Views.Menu.CareerMainMenu>("CareerMenu").ClubItemClicked += raised.Add;
                foreach (var choice in choices)
                {
                    // SNG and MTT sit in the global section, so it is expanded before the first of
                    // them.
                    if (choice == "OnGlobalSNGClick") phone.Run("tap UpGT");
                    phone.Run("tap " + choice);
                }
                Assert.Equal(keys, raised);
                // After the last choice, MTT, the test waits until the earlier tournament row is
                // gone and the no-sessions label shows.
                phone.Until(() => Rows("SessionList").Contains("-50.00") == false && phone.Find<Label>("lblNoSessions").IsVisible);
                // Choosing SNG again must list only its one session.
                phone.Run("tap OnGlobalSNGClick");
                phone.Until(() => Rows("SessionList") == "07/12/2026 | T7003 | 61 | -50.00");
                // The chips converter maps the negative amount -50.0 to #F44336.
                Assert.Equal(Color.FromHex("#F44336"), new ReportChipsColorConverter().Convert(-50.0, typeof(Color), null, null));
                // Back leaves the career page for the main tab page.
                phone.Run("back");
                Assert.IsType<Views.Lobby.MainTabPage>(phone.Page);
            }
        }

        /// <summary>
        /// Choosing a ring game and then a tournament must leave no second radio token anywhere on
        /// the screen. The tornament view must also be hidden.
        /// </summary>
        [Fact]
        public void Career_ATournamentChoice_LeavesNoRingGameTicked()
        {
            using (var phone = SignedIn())
            {
                phone.Run("tap lblOpenCareer");
                phone.Run("tap RB_ORIT5Card");
                phone.Run("tap UpGT");
                phone.Run("tap RB_SNGGTImage");
                phone.Run("tap UpLG");
                Assert.DoesNotContain("<RadioBtn2>", DeviceStandIn.Screen.Render());
                Assert.False(phone.Find<View>("tornament").IsVisible);
            }
        }

        /// <summary>
        /// The lobby section starts open. Opening the global section closes the lobby, and its down
        /// arrow closes it again. The lobby then opens and closes on its own arrows.
        /// </summary>
        [Fact]
        public void Career_MenuSectionsExpandAndCollapse()
        {
            using (var phone = SignedIn())
            {
                phone.Run("tap lblOpenCareer");
                Assert.True(phone.Find<Grid>("LobbyMenu").IsVisible);
                phone.Run("tap UpGT");
                Assert.True(phone.Find<Grid>("GlobalMenu").IsVisible && !phone.Find<Grid>("LobbyMenu").IsVisible);
                phone.Run("tap DownGT");
                Assert.False(phone.Find<Grid>("GlobalMenu").IsVisible || phone.Find<Grid>("LobbyMenu").IsVisible);
                phone.Run("tap UpLG");
                Assert.True(phone.Find<Grid>("LobbyMenu").IsVisible);
                phone.Run("tap DownLG");
                Assert.False(phone.Find<Grid>("LobbyMenu").IsVisible);
                // ImgClosePage leaves the career page for the main tab page.
                phone.Run("tap ImgClosePage");
                Assert.IsType<Views.Lobby.MainTabPage>(phone.Page);
            }
        }
    }
}
