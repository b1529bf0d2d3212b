/*
 * Shows a tournament's details in a popup page. Each time the page appears it asks a web service
 * for the tournament named by TourneyId and turns the reply into header and value rows for the
 * TourneyInfoList view. The caller sets TourneyId and MyRank before the popup appears, since both
 * are read during that load. The close button pops the top popup, and IsPageOpen is cleared when
 * the page leaves the screen.
 */
using Newtonsoft.Json;
using Plugin.Permissions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Plugin.Settings;
using MisaZa.Helpers;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.WebCall;
using SkiaSharp.Views.Forms;
using SkiaSharp;
using MisaZa.NativeControls;
using Rg.Plugins.Popup.Enums;
using System.Runtime.InteropServices;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourneyInfo : PopupPage, IDisposable
    {
        /// <summary>
        /// Cleared when the page disappears, so code reading this flag sees the popup as closed.
        /// </summary>
        public  bool IsPageOpen = false;
        /// <summary>
        /// Sent as the request's TourId and shown unchanged as the first row.
        /// </summary>
        public string TourneyId;
        public string MyRank;

        /// <summary>
        /// One collection is kept for the page's lifetime and refilled on each appearance rather
        /// than replaced.
        /// </summary>
        ObservableCollection<TourneyListClass> TourneyDatalist = new ObservableCollection<TourneyListClass>();
           
          #region Dispose Methods

            //Flag: Has Dispose already been called?
            bool disposed = false;

            // Instantiate a SafeHandle instance.
            SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);
            /// <summary>
            /// The finalizer calls Dispose(false), which leaves the managed handle alone.
            /// </summary>
            ~TourneyInfo()
            {
                Dispose(false);
            }
            public void Dispose()
            {
                Dispose(true);
                // After an explicit dispose the finalizer is not needed, so the runtime is told to
                // skip it.
                GC.SuppressFinalize(this);
            }
            protected virtual void Dispose(bool disposing)
            {
                // A second call to Dispose returns here, so the handle is disposed at most once.
                if (disposed)
                    return;

                // Only an explicit Dispose() frees the handle; the finalizer passes false and
                // leaves it alone.
                if (disposing)
                {
                    handle.Dispose();
                }

                disposed = true;
            }

            #endregion

        public TourneyInfo()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The call is not awaited, so the page finishes appearing while the data loads.
            OnSetTourneyData();
        }

        /// <summary>
        /// As an async void method it cannot be awaited, so every failure is caught and logged here
        /// instead of reaching the caller.
        /// </summary>
        public async void OnSetTourneyData()
        {
            try
            {
                TourneyDatalist.Clear();

                GetTourneyData TourneyData = await GetTourneyInfoData();
                if (TourneyData != null)
                {
                    // Cleared again after the reply, so a load that overlapped this one leaves no
                    // row twice.
                    TourneyDatalist.Clear();
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Tournament ID : ", Value = TourneyId });
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Type : ", Value = TourneyData.Gametype });
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Limit : ", Value = TourneyData.Limit });
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Turn Time : ", Value = TourneyData.MoveTime});
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Time Bank : ", Value = TourneyData.BonusTime });
                    // Null shows "-". Any other rank is shown from its sixth character onward.
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "My Position : ", Value = MyRank != null ? MyRank.Substring(5) : "-" });
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Current Level : ", Value = TourneyData.CurrentLevel });
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Next Level : ", Value = TourneyData.NextLevel });
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Places Paid : ", Value = TourneyData.CurrentPlacesPaid });
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Prize Pool : ", Value = TourneyData.TotalPrize });
                    TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Highest Stack : ", Value = TourneyData.LargestStack });
                   TourneyDatalist.Add(new TourneyListClass() { HeaderName = "Average Stack : ", Value = TourneyData.AverageStack });
                    // Because the collection is observable, later Clear and Add calls also update
                    // the bound list.
                    TourneyInfoList.ItemsSource = TourneyDatalist;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog($"Hand TourneyInfo OnSetTourneyData() {ex.Message} {ex.StackTrace}");
            }
        }

        private async Task<GetTourneyData> GetTourneyInfoData()
        {
            // Stays null if the call or parsing throws, so the caller then shows nothing.
            GetTourneyData ObjTourneyInfo = null;
            try
            {
                TourneyLobbyFilter objLobbyFilter = new TourneyLobbyFilter
                {
                    TourId = TourneyId
                };

                string data = await WebServiceCall.GetDataFromAPI("GetTourneyInfoData", objLobbyFilter);
                // A failed call or bad JSON gives null, which the caller's null check turns away.
                ObjTourneyInfo = JsonConvert.DeserializeObject<GetTourneyData>(data);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyInfo-GetTourneyInfoData " + ex.Message.ToString());
            }
            return ObjTourneyInfo;
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            // Popping happens only when some popup is on the stack. The pop is not awaited, so the
            // handler returns before the close animation ends.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled by this page, so the default back
            // behaviour applies.
            return false;
        }
    }
}
