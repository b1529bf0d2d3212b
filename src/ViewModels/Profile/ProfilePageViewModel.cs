/*
 * Builds the rows of the settings page (the menu, the game sounds, the table, deck and card-back
 * themes, and the chat colours) from fixed lists, and marks the chosen row by setting the TickItem
 * flag ImageOpacity2 to 1. The saved choices come from SettingsImplementationChanges. Feedback
 * records come from the web API through WebServiceCall. Each Show method works on its own and
 * finishes its work before returning a completed task, so the calls can be made in any order. Only
 * ShowSoundList keeps its collection between calls; the other lists are rebuilt every time.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.WebCall;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace MisaZa.ViewModels.Profile
{
    public class ProfilePageViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string _SelectedLang;
        /// <summary>The language chosen on the page, "en" or "hi".</summary>
        public string SelectedLang
        {
            get => _SelectedLang;
            set { _SelectedLang = value; OnPropertyChanged(); }
        }

        #region Settings menu
        /// <summary>
        /// Holds a new list after each ShowSettingList call; each row's first argument is its key
        /// and the second is the text shown.
        /// </summary>
        public List<SettingsMenu> SettingsMenuList { get; private set; }

        /// <summary>
        /// Builds the rows of the settings menu.
        /// </summary>
        public Task ShowSettingList()
        {
            // Nine fixed rows in menu order. Some keys, such as "BINDEMAIL", differ from the text
            // shown for them.
            SettingsMenuList = new List<SettingsMenu>
            {
                new SettingsMenu("General", "General"), new SettingsMenu("Sound", "Sound"), new SettingsMenu("Theme", "Theme"),
                new SettingsMenu("Password", "Change Password"), new SettingsMenu("Game", "Game"), new SettingsMenu("Language", "Language"),
                new SettingsMenu("SwitchAccount", "Switch Account"), new SettingsMenu("Chat", "Chat"), new SettingsMenu("BINDEMAIL", "Bind E-mail")
            };
            // The work is synchronous; the Task return lets callers await it like the other
            // loaders.
            return Task.CompletedTask;
        }
        #endregion

        #region Sound
        public ObservableCollection<AllSoundType> SoundList { get; private set; }
        public string lblVolume { get; set; }
        public bool IsMuteAll { get; set; }
        public bool IsTurnEnd { get; set; }
        public bool IsCardShuffle { get; set; }
        public bool IsYourTurn { get; set; }
        public bool IsPlayerFold { get; set; }
        public bool IsPlayerBet { get; set; }
        public bool IsPlayerCheck { get; set; }
        public bool IsPlayerAllIn { get; set; }
        public bool IsPlayerRaise { get; set; }
        public bool IsCardDeal { get; set; }
        public bool IsChipMove { get; set; }

        /// <summary>
        /// Shows each game sound with its saved state: ImageOpacity2 = 1 when the sound is off (or all are muted).
        /// The rows are made once and then updated in place, so the page's reference to the list stays current.
        /// </summary>
        public Task ShowSoundList()
        {
            // Pairs each sound's key, which IsSoundOff checks, with its shown name. The array
            // order sets the list order when the list is first built.
            var sounds = new (string id, string name)[]
            {
                ("ENDTURN", "Turn End"), ("CARDSHUFF", "Card Shuffle"), ("YOURTURN", "Your Turn"), ("POT", "Chip Move"), ("DEALCARD", "Card Deal"),
                ("CHECK", "Check"), ("BET", "Bet"), ("RAISE", "Raise"), ("FOLD", "Fold"), ("ALLIN", "All In")
            };
            // Built only on the first call. Later calls keep the same collection and rows and only
            // change their opacities, and each row raises its own PropertyChanged.
            if (SoundList == null)
                SoundList = new ObservableCollection<AllSoundType>(sounds.Select(s => new AllSoundType { SoundID = s.id, SoundName = s.name }));
            foreach (var row in SoundList)
            {
                // IsSoundOff decides for each key, and the two opacities are always opposite. For
                // example, an off "BET" gets ImageOpacity2 1 and ImageOpacity1 0.
                bool off = SettingsImplementationChanges.IsSoundOff(row.SoundID);
                row.ImageOpacity2 = off ? 1 : 0;
                row.ImageOpacity1 = off ? 0 : 1;
            }
            return Task.CompletedTask;
        }
        #endregion

        #region Theme
        /// <summary>
        /// Each of these lists is replaced on every matching Show call, so a reference held from
        /// earlier keeps the older rows.
        /// </summary>
        public List<TableItem> TableList { get; private set; }
        public List<FaceCardItem> CardList { get; private set; }
        public List<BackCardItem> BackCardList { get; private set; }
        public string SelectedTable { get; set; }
        public string SelectedFaceCard { get; set; }
        public string SelectedBackCard { get; set; }

        /// <summary>
        /// Lists the table designs with the saved one ticked.
        /// </summary>
        public Task ShowTableList()
        {
            // The saved table key must exactly equal a TableName such as "GameTable2" for a row to
            // be ticked; otherwise no row is ticked.
            SelectedTable = SettingsImplementationChanges.TABLENAME;
            // Builds four rows numbered 1 to 4, whose name and image share one key. For example, i
            // = 3 gives "GameTable3", shown as "Table 3".
            TableList = Enumerable.Range(1, 4).Select(i => new TableItem { TableName = "GameTable" + i, TableImage = "GameTable" + i, TableDisplayName = "Table " + i }).ToList();
            TableList.ForEach(t => t.ImageOpacity2 = t.TableName == SelectedTable ? 1 : 0);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Lists the face-card decks with the saved one ticked.
        /// </summary>
        public Task ShowFaceCardList()
        {
            SelectedFaceCard = SettingsImplementationChanges.CARDDECK;
            // Builds the keys "facecards1" to "facecards4". Only the one equal to the saved deck
            // gets ImageOpacity2 1; the others get 0.
            CardList = Enumerable.Range(1, 4).Select(i => new FaceCardItem { CardName = "facecards" + i, CardImage = "facecards" + i }).ToList();
            CardList.ForEach(c => c.ImageOpacity2 = c.CardName == SelectedFaceCard ? 1 : 0);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Lists the card backs with the saved one ticked.
        /// </summary>
        public Task ShowBackCardList()
        {
            SelectedBackCard = SettingsImplementationChanges.BACKCARDNAME;
            // Builds the keys "backcard1" to "backcard4". The match with the saved back is an
            // exact, case-sensitive string comparison.
            BackCardList = Enumerable.Range(1, 4).Select(i => new BackCardItem { BackCardName = "backcard" + i, BackCardImage = "backcard" + i }).ToList();
            BackCardList.ForEach(b => b.ImageOpacity2 = b.BackCardName == SelectedBackCard ? 1 : 0);
            return Task.CompletedTask;
        }
        #endregion

        #region Chat colours and font
        /// <summary>
        /// Nine swatches shared by both colour lists; their order sets each swatch's position
        /// number.
        /// </summary>
        static readonly string[] ChatColors = { "#FFFFFF", "#F7C639", "#4CAF50", "#03A9F4", "#E91E63", "#FF5722", "#9C27B0", "#9E9E9E", "#00BCD4" };

        public List<ChooseColor> _ChooseDealerColor { get; private set; }
        public List<ChooseColor> _ChooseWinningTextColor { get; private set; }

        private string _SelectedDealerColor;
        public string SelectedDealerColor { get => _SelectedDealerColor; set { _SelectedDealerColor = value; OnPropertyChanged(); } }
        private string _SelectedPlayerColor;
        public string SelectedPlayerColor { get => _SelectedPlayerColor; set { _SelectedPlayerColor = value; OnPropertyChanged(); } }
        private string _SelectedWinningTextColor;
        public string SelectedWinningTextColor { get => _SelectedWinningTextColor; set { _SelectedWinningTextColor = value; OnPropertyChanged(); } }
        private string _ChatFontSizeText;
        public string ChatFontSizeText { get => _ChatFontSizeText; set { _ChatFontSizeText = value; OnPropertyChanged(); } }

        /// <summary>
        /// Builds fresh rows whose SoundID is the 1-based position, so "#03A9F4" at index 3 gets
        /// "4". A swatch is ticked only when its string equals saved exactly, so "#ffffff" or null
        /// ticks none.
        /// </summary>
        static List<ChooseColor> ColorList(string saved) =>
            ChatColors.Select((c, i) => new ChooseColor { SoundID = (i + 1).ToString(), BackColor = c, ImageOpacity2 = c == saved ? 1 : 0 }).ToList();

        /// <summary>
        /// Lists the chat colours with the given one (else the saved dealer-chat colour) ticked.
        /// </summary>
        public Task ShowDealerColorList(string color = null)
        {
            // Assigns SelectedDealerColor first, which raises PropertyChanged, and then passes the
            // same value on. An empty string is not null, so it replaces the saved colour and
            // ticks no swatch.
            _ChooseDealerColor = ColorList(SelectedDealerColor = color ?? SettingsImplementationChanges.DealerChatColor);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Lists the winning-text colours with the given one (else the saved one) ticked.
        /// </summary>
        public Task ShowWinningTextColorList(string color = null)
        {
            // Follows the same pattern as the dealer list, but stores the value in
            // SelectedWinningTextColor.
            _ChooseWinningTextColor = ColorList(SelectedWinningTextColor = color ?? SettingsImplementationChanges.WinningTextColor);
            return Task.CompletedTask;
        }
        #endregion

        #region Feedback
        private string _FeedbackType;
        public string FeedbackType { get => _FeedbackType; set { _FeedbackType = value; OnPropertyChanged(); } }
        private string _FeedbackMessage;
        public string FeedbackMessage { get => _FeedbackMessage; set { _FeedbackMessage = value; OnPropertyChanged(); } }

        /// <summary>
        /// Fetches the signed-in user's feedback records from the server (null when it cannot be reached).
        /// </summary>
        public async Task<FeedBackData> BindFeedBackList()
        {
            try
            {
                // GetDataFromAPI posts the user's email and returns "" when the request fails.
                string reply = await WebServiceCall.GetDataFromAPI("FeedBackList", new { UserEmail = App.objMainUserViewModel.UserEmail });
                // An empty reply deserializes to null, and a malformed one throws into the catch,
                // which also returns null, so callers must handle null.
                return JsonConvert.DeserializeObject<FeedBackData>(reply);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-BindFeedBackList " + ex.Message);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Tells the bindings that a property has changed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills in the calling property's name, so property setters call this
            // method with no argument.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>A game sound.</summary>
        public class AllSoundType : TickItem
        {
            /// <summary>
            /// The key passed to IsSoundOff, such as "ENDTURN".
            /// </summary>
            public string SoundID { get; set; }
            public string SoundName { get; set; }
        }
    }
}
