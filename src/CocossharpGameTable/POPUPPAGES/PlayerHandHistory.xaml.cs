/*
 * Popup page that shows a game table's hand history: a list of past hands and the step-by-step
 * details of one hand. The touch handlers swap two panels, LastHandDetails and
 * HandHistoryListGrid, and swap the history and return icons with them. Tapping a list row passes
 * its hand number to OnHandTap. OnHandTap asks the web service for cash-game or tournament data
 * according to IsTourney, binds the rows, and writes the hand number and start time into the
 * shared view model. HandGameId, and TourneyId for tournaments, must hold whole numbers before a
 * hand is fetched. Closing the page clears both lists and raises PopupClose.
 */
#pragma warning disable CA1416
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MisaZa.ViewModels.GameTables;
using MisaZa.WebCall;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;


namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerHandHistory: Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
        /// <summary>
        /// Read in OnAppearing after LoadHandHistory runs; if it is still null there, the Count
        /// check throws into that method's catch.
        /// </summary>
        public ObservableCollection<object> objHandHistoryList;
        public bool IsPageOpen;
        public bool IsTourney;
        public string Blinds = "";
        public string HandGameId = "";
        public string TourneyId = "";
        public event PopupCloseDelegate PopupClose;
        public event PopupCommandDelegate PopupCommand;
        /// <summary>
        /// Binding context for the page; OnHandTap writes HHCurentHandNo and HHCurentHandStartDate
        /// here.
        /// </summary>
        GameTablePopupViewModel vm = new GameTablePopupViewModel();
        /// <summary>
        /// Result of the most recent fetch in OnHandTap, kept until the next tap replaces it.
        /// </summary>
        private HandHistoryDetails HandData;
       
        public PlayerHandHistory()
        {
           vm.HHCurentHandNo = "0";
           // BindingContext is set before InitializeComponent so the XAML bindings resolve against
           // vm from the start.
           this.BindingContext = vm;
            InitializeComponent();
        }
        #region Pageload and unload Events
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                lblHandNumber.IsVisible = false;
                lblHandBlinds.IsVisible = false;
                lblTourId.IsVisible = false;
                LoadHandHistory();
                // A non-empty list opens the page on the last-hand panel; an empty list leaves the
                // visibility the XAML gives.
                if (objHandHistoryList.Count > 0)
                { 
                    OnClickReturnImage.IsVisible = false;
                    HandHistoryListGrid.IsVisible = false;
                    LastHandDetails.IsVisible = true;
                    OnClickHandHistoryImage.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand History OnAppearing() {0} {1}", ex.Message, ex.StackTrace));
            }
        }
        public void ShowLoder(bool IsShow)
        {
            try
            {
                if (IsShow)
                {
                    PageLoader.IsVisible = true;
                }
                else
                {
                    PageLoader.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Hand History-ShowLoder " + ex.Message.ToString());
            }
        }   

        /// <summary>
        /// Switches from the last-hand panel to the list; OnClickReturn does the exact reverse, so
        /// the panels and icons stay in opposite states.
        /// </summary>
        private void OnClickHandHistory(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                LastHandDetails.IsVisible = false;
                HandHistoryListGrid.IsVisible = true;
                OnClickHandHistoryImage.IsVisible = false;
                OnClickReturnImage.IsVisible = true;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand History OnClickHandHistory() {0} {1}", ex.Message, ex.StackTrace));
            }
            
        }

        private void OnClickReturn(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                LastHandDetails.IsVisible = true;
                OnClickHandHistoryImage.IsVisible = true;
                HandHistoryListGrid.IsVisible = false;
                OnClickReturnImage.IsVisible = false;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand History OnClickReturn() {0} {1}", ex.Message, ex.StackTrace));
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when the popup stack has an entry; the task from PopAsync is not
                // awaited, so the handler returns before the close finishes.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand History OnBtnClosePopup() {0} {1}", ex.Message, ex.StackTrace));
            }
            
        }
        private void HandHistoryListview_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var Item = e.Item;
                // Rows are read through dynamic, so any item type with a HandNumber property
                // works; a row without one throws a binder exception that the catch logs.
                var HandNumber = Convert.ToInt32(((dynamic)Item).HandNumber);
                OnHandTap(HandNumber);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand History HandHistoryListview_ItemTapped() {0} {1}", ex.Message, ex.StackTrace));
            }
        }
        #endregion
        #region Get Hand data
        /// <summary>
        /// The method is async void so event handlers can call it; no caller can await it, and its
        /// errors end in the catch below.
        /// </summary>
        public async void OnHandTap(int CurrentHandNo)
        {
            try
            {
                ShowLoder(true);
                // IsTourney picks the endpoint: with hand 42, false calls GetHandData(42), while
                // true calls GetTourneyHandData(42), which also sends TourneyId.
                if (!IsTourney)
                { HandData = await GetHandData(CurrentHandNo); }
                else
                { HandData = await GetTourneyHandData(CurrentHandNo); }
                // HandData or its ObjGamestatus is null when the request failed; the view then
                // stays as it was.
                if (HandData?.ObjGamestatus != null)
                {
                    // The list is bound even when it is empty, which clears the details view, but
                    // the view-model hand number and start date change only when rows exist.
                    LastHandDetailsListView.ItemsSource = HandData.ObjGamestatus.ToList();

                    if (HandData.ObjGamestatus.Count > 0)
                    {
                        // The start time comes from the first row whose ActionValues is empty or
                        // null.
                        List<string> HandStartDates = this.HandData.ObjGamestatus.Where(x => string.IsNullOrEmpty(x.ActionValues)).Select(x => x.TransDate).ToList();
                        vm.HHCurentHandNo = CurrentHandNo.ToString();
                        // This needs at least one row with empty ActionValues; otherwise the [0]
                        // index throws into the catch below.
                        vm.HHCurentHandStartDate = HandStartDates[0].ToString();
                    }
                }
                else
                { ShowLoder(false); return; }
                // Reached only after a successful fetch, so a tap from the list always returns to
                // the details panel.
                LastHandDetails.IsVisible = true;
                HandHistoryListGrid.IsVisible = false;
                OnClickHandHistoryImage.IsVisible = true;
                OnClickReturnImage.IsVisible = false;
                ShowLoder(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand History OnHandTap() {0} {1}", ex.Message, ex.StackTrace));
            }
        }
        private async Task<HandHistoryDetails> GetHandData(int HandNumber)
        {
            // Starts with an empty instance so a failed parse or request still hands OnHandTap an
            // object instead of an exception; a null from deserialization is caught by OnHandTap's
            // null-conditional check.
            var ObjHandData = new HandHistoryDetails();
            try
            {               
                // HandGameId is parsed with Convert.ToInt32, so text that is not a whole number
                // throws a FormatException and lands in the catch.
                var jsonHistory = new HandHistoryFilter
                {
                    HandId = HandNumber,
                    GameId = Convert.ToInt32(HandGameId),
                };

               string json = await WebServiceCall.GetDataFromAPI("GetHandDetailsData", jsonHistory);
               ObjHandData = JsonConvert.DeserializeObject <HandHistoryDetails>(json);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistory-GetHandData " + ex.Message.ToString());
            }
            return ObjHandData;
        }

        private async Task<HandHistoryDetails> GetTourneyHandData(int HandNumber)
        {
            var ObjHandData = new HandHistoryDetails();
            try
            {
                // Same request as GetHandData with TournamentId added, sent to the tournament
                // endpoint; TourneyId must parse as well.
                var jsonHistory = new HandHistoryFilter
                {
                    HandId = HandNumber,
                    GameId = Convert.ToInt32(HandGameId),
                    TournamentId = Convert.ToInt32(TourneyId),
                };

                string json = await WebServiceCall.GetDataFromAPI("GetTourneyHandDetailsData", jsonHistory);
                ObjHandData = JsonConvert.DeserializeObject<HandHistoryDetails>(json);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandHistory-GetTourneyHandData " + ex.Message.ToString());
            }
            return ObjHandData;
        }
        #endregion
        #region Disappearing Events
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                // IsPageOpen is cleared before PopupClose is raised, so listeners see the page as
                // closed.
                IsPageOpen = false;
                // Clearing both ItemsSource values drops the bound rows when the popup goes away.
                LastHandDetailsListView.ItemsSource = null;
                HandHistoryListview.ItemsSource = null;
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand History OnDisappearing() {0} {1}", ex.Message, ex.StackTrace));
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled by this page, so the default back
            // behavior goes ahead.
            return false;
        }
        #endregion
        #region IDisposable Support
        ~PlayerHandHistory()
        {
            // Finalizer path: passing false keeps the managed handle untouched during
            // finalization.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization after explicit disposal stops the finalizer from running
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }

        // To detect redundant calls
        private bool disposed = false;
        /// <summary>
        /// The handle is constructed with ownsHandle false, so disposing it does not release the
        /// wrapped zero pointer.
        /// </summary>
        private SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag turns every call after the first into a no-op.
            if (disposed)
                return;

            // Managed members are disposed only on the explicit Dispose path, not from the
            // finalizer.
            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
        #endregion
    }
}
