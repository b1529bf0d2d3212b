/*
 * Drives the hand-history search. The user picks a date range, a game type from a popup list and a
 * won, lost or all filter, and the search command posts these to the web API and fills HandList
 * with display rows. While a search runs, the filters are disabled and a loader is shown; both are
 * restored afterwards whatever the outcome. The three result images are computed from HandResult
 * and are refreshed together whenever it changes. Choosing a game type also hides the popup list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.WebCall;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MisaZa.ViewModels
{
    /// <summary>
    /// The hand replayer: date range, game type and won / lost / all filters, and the hands a search finds.
    /// </summary>
    public class ViewHandListViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells the bindings that a property changed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Defaults to a range running from seven days before today through today, both at
        /// midnight.
        /// </summary>
        DateTime _V_StartDate = DateTime.Now.Date.AddDays(-7), _V_EndDate = DateTime.Now.Date;
        public DateTime V_StartDate { get => _V_StartDate; set { _V_StartDate = value; OnPropertyChanged(); } }
        public DateTime V_EndDate { get => _V_EndDate; set { _V_EndDate = value; OnPropertyChanged(); } }

        /// <summary>
        /// The filters start enabled, and SearchHands turns them off while a request runs.
        /// </summary>
        bool _EnableVisualizerFilters = true, _IsShowLoader;
        public bool EnableVisualizerFilters { get => _EnableVisualizerFilters; set { _EnableVisualizerFilters = value; OnPropertyChanged(); } }
        public bool IsShowLoader { get => _IsShowLoader; set { _IsShowLoader = value; OnPropertyChanged(); } }

        /// <summary>
        /// Starts with the localized all-types label, the same text as the GameId 0 entry.
        /// </summary>
        string _SelectedGameName = Common.ObjLanguageResource.Value.All_GameType_Label;
        public string SelectedGameName { get => _SelectedGameName; set { _SelectedGameName = value; OnPropertyChanged(); } }

        /// <summary>"ALL", "WON" or "LOST": which of the player's hands a search lists.</summary>
        public string HandResult { get; private set; } = "ALL";
        /// <summary>
        /// Exactly one of the three images is "On" at a time, because each compares HandResult with
        /// its own value.
        /// </summary>
        public string MyWonHandImageSource => HandResult == "WON" ? "WonHandsOn" : "WonHandsOff";
        public string MyLostHandImageSource => HandResult == "LOST" ? "LostHandsOn" : "LostHandsOff";
        public string AllHandsImageSource => HandResult == "ALL" ? "AllHandsOn" : "AllHandsOff";

        public VisualizerCalendar ObjCalendar { get; } = new VisualizerCalendar();
        public GameTypeListViewModel ListGameTypesPopUp { get; } = new GameTypeListViewModel();

        GameDetails _SelectedGameType;
        public GameDetails SelectedGameType
        {
            get => _SelectedGameType;
            set
            {
                _SelectedGameType = value;
                // A null pick shows the all-types label again, and the setter also closes the
                // popup list.
                SelectedGameName = value?.GameName ?? Common.ObjLanguageResource.Value.All_GameType_Label;
                ListGameTypesPopUp.IsGameTypeListVisible = false;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Get-only; SearchHands clears and refills this same collection, so bindings keep it.
        /// </summary>
        public ObservableCollection<HandVisualizerItem> HandList { get; } = new ObservableCollection<HandVisualizerItem>();

        public bool IsBackRequested;
        public bool IsFirstSearchExecute;

        public ICommand OnWonHandsCommand { get; }
        public ICommand OnLostHandsCommand { get; }
        public ICommand OnAllHandsCommand { get; }
        public ICommand OnGameTypeDropDownClicked { get; }
        public ICommand OnBtnSearchCommand { get; }

        public ViewHandListViewModel()
        {
            // Id 0 is the all-types choice. SearchHands also sends 0 when nothing is selected, so
            // both mean the same filter.
            ListGameTypesPopUp.GameTypes.Add(new GameDetails { GameId = 0, GameName = Common.ObjLanguageResource.Value.All_GameType_Label });
            ListGameTypesPopUp.GameTypes.Add(new GameDetails { GameId = 1, GameName = "HOLDEM" });
            ListGameTypesPopUp.GameTypes.Add(new GameDetails { GameId = 2, GameName = "OMAHA" });
            OnWonHandsCommand = new Command(() => SetHandResult("WON"));
            OnLostHandsCommand = new Command(() => SetHandResult("LOST"));
            OnAllHandsCommand = new Command(() => SetHandResult("ALL"));
            // Toggles the popup list; choosing a type through SelectedGameType closes it.
            OnGameTypeDropDownClicked = new Command(() => ListGameTypesPopUp.IsGameTypeListVisible = !ListGameTypesPopUp.IsGameTypeListVisible);
            OnBtnSearchCommand = new Command(SearchHands);
        }

        /// <summary>
        /// Chooses which of the player's hands a search lists and lights its image.
        /// </summary>
        void SetHandResult(string result)
        {
            HandResult = result;
            // The image properties are computed, so each one needs its own notification for the
            // view to redraw.
            OnPropertyChanged(nameof(MyWonHandImageSource));
            OnPropertyChanged(nameof(MyLostHandImageSource));
            OnPropertyChanged(nameof(AllHandsImageSource));
        }

        /// <summary>
        /// Asks the web API for the player's hands in the date range, game type and result, and lists them.
        /// </summary>
        async void SearchHands()
        {
            try
            {
                // Set before the request and reset after the try/catch, so the loader and filters
                // are restored after success and failure alike.
                IsShowLoader = true;
                EnableVisualizerFilters = false;
                // GameId falls back to 0. The dates are sent as invariant-culture yyyy-MM-dd text
                // with no time part, whatever the device culture.
                var filter = new HandListFilter
                {
                    UserId = App.objMainUserViewModel.UserId,
                    GameId = SelectedGameType?.GameId ?? 0,
                    StartDate = V_StartDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    EndDate = V_EndDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    Result = HandResult
                };
                string json = await WebServiceCall.GetDataFromAPI("GetHandListData", filter);
                // Cleared before the reply is parsed, so a failed request ("" gives an empty list)
                // and malformed JSON (which throws) both leave the list empty.
                HandList.Clear();
                // Card lists arrive comma-separated. MyCards "Ah,Kd" shows as "Ah Kd", BoardCards
                // "Ah,Kd,7s" becomes "board_ah_kd_7s", and an empty or null board gives null.
                foreach (var hand in JsonConvert.DeserializeObject<List<HandListData>>(json) ?? new List<HandListData>())
                    HandList.Add(new HandVisualizerItem
                    {
                        HandId = hand.HandId,
                        IsWonSrc = hand.IsWon ? "IconHHWon" : "IconHHLost",
                        V_HHCards = (hand.MyCards ?? "").Replace(',', ' '),
                        BoardCardsSausageLink = string.IsNullOrEmpty(hand.BoardCards) ? null : "board_" + hand.BoardCards.Replace(',', '_').ToLowerInvariant(),
                        V_TotalPotAmount = hand.TotalPot
                    });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ViewHandListViewModel-SearchHands " + ex.Message);
            }
            IsShowLoader = false;
            EnableVisualizerFilters = true;
        }

        /// <summary>
        /// Closes the hand replayer.
        /// </summary>
        public void OnVisualizerPopupClosing()
        {
            try
            {
                // Pops the top popup with animation only when a popup is open, so closing with an
                // empty stack does nothing.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ViewHandListViewModel-OnVisualizerPopupClosing " + ex.Message);
            }
        }
    }
}
