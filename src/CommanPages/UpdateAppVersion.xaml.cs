/*
 * Shows a popup that tells the user either that a new version is out or that the service is under
 * maintenance, and offers buttons to act on it. The constructor's mode string picks the message
 * and which image appears; outside iOS the update mode also shows a progress bar and percentage
 * label. Tapping update opens a platform download link, and on Android it then logs out,
 * unsubscribes messages, queues the app to close and closes the socket. The maintenance button
 * runs that same shutdown without a link. Download callbacks drive the progress bar, and the back
 * button is swallowed so the popup only leaves through its buttons.
 */
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;

using MisaZa.UtilityClasses;
using MisaZa.WebConnection;
using MisaZa.Models;
using MisaZa.ViewModels;

using static MisaZa.UtilityClasses.LoginEnum;
using Rg.Plugins.Popup.Pages;



namespace MisaZa.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class UpdateAppVersion : PopupPage
    {
        /// <summary>
        /// Resolved from DependencyService only on non-iOS platforms; it stays null on iOS.
        /// </summary>
        private MisaZa.Models.IDownloader downloader;
        public UpdateAppVersion(string CallFrom)
        {
            if (Device.RuntimePlatform != Device.iOS)
            {
                downloader = DependencyService.Get<Models.IDownloader>();
                FromCall = CallFrom;
            }
            InitializeComponent();

            // The mode string is matched exactly and case-sensitively; any other value leaves the
            // message and both images at their XAML defaults.
            if (CallFrom == "UPDATE")
            {
                if (Device.RuntimePlatform != Device.iOS)
                {
                    lblMessage.Text = "MisaZa has a new version,Please update it!";
                    ImgUpdate.IsVisible = true;
                    DownloadProgressBar.IsVisible = true;
                    lblPercentage.IsVisible = true;
                }
                else
                {
                    // On iOS no progress bar or percentage is shown, and while IsIOSApproved is
                    // false the update image stays hidden, so the update action is unreachable.
                    if (ModCommon.IsIOSApproved == true)
                    {
                        lblMessage.Text = "MisaZa has a new version,Please update it!";
                        ImgUpdate.IsVisible = true;
                    }
                }
            }
            else if (CallFrom == "MAINTANANCE")
            {
                lblMessage.Text = "MisaZa is under maintanance!";
                ImgMaintanance.IsVisible = true;
            }
        }
        /// <summary>
        /// Set only on non-iOS platforms, so on iOS it keeps the empty default.
        /// </summary>
        private string FromCall = "";

        private async void OnBtnUpdatePopup(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                ShowActivityIndicator(true);
                // Disabled to block repeat taps while the link opens; ShowActivityIndicator(false)
                // from the download callbacks enables it again.
                ImgUpdate.IsEnabled = false;
                if (Device.RuntimePlatform == Device.Android)
                {
                    // The link is ModCommon.UpdateURL with "/MisaZa.apk" appended; if the result
                    // is not an absolute URI, the Uri constructor throws and the outer catch only
                    // traces it.
                    var URL = new Uri(ModCommon.UpdateURL + "/MisaZa.apk");
                    openURL(URL.ToString());
                    
                    try
                    {
                        // Logout is awaited before the socket is closed below; failures are only
                        // traced so the app still closes.
                        await App.objMainUserViewModel.SendLogout();
                        ModCommon.UnsubscribeMessage();
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog($"ERROR UpdateAppVersion OnBtnYes MESSAGE : {ex.Message} ,STACK TRACE : {ex.StackTrace}");
                    }

                    // The handler runs on the UI thread, so this close is posted for later and the
                    // socket close below runs first; if no ICloseApplication is registered, the
                    // app stays open.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ICloseApplication closer = DependencyService.Get<ICloseApplication>();
                        if (closer != null)
                        {
                            closer.closeApplication();
                        }
                    });
                    App.objMainUserViewModel.CloseSocketConnection();
                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    // On iOS only the store link opens; there is no logout or shutdown.
                    var URL = new Uri(ModCommon.IOSDownloadLink);
                    openURL(URL.ToString());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AppUpdate_OnBtnUpdatePopup" + ex.Message.ToString());
            }
        }

        async private void OnBtnMaintanance(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                try
                {
                    await App.objMainUserViewModel.SendLogout();
                    ModCommon.UnsubscribeMessage();
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog($"ERROR UpdateAppVersion OnBtnYes MESSAGE : {ex.Message} ,STACK TRACE : {ex.StackTrace}");
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    ICloseApplication closer = DependencyService.Get<ICloseApplication>();
                    if (closer != null)
                    {
                        closer.closeApplication();
                    }
                });
                App.objMainUserViewModel.CloseSocketConnection();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AppUpdate_OnBtnUpdatePopup" + ex.Message.ToString());
            }
        }
        private void OnBtnCanclePopup(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Pops only when something is on the popup stack, animating the removal.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {                    
                    PopupNavigation.Instance.PopAsync(true);                    
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AppUpdate_OnBtnCanclePopup" + ex.Message.ToString());
            }
        }

        void openURL(string url)
        {
            try
            {
                // Hands the URL to the operating system; any failure is ignored without a trace.
                Device.OpenUri(new Uri(url));
            }
            catch (Exception ex) { }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back button, so it cannot dismiss the popup.
            return true;
        }
        
        private bool IsDownloadComplete = false;
        private int Percentage = 0;

        private void OnFileDownloaded(object sender, DownloadEventArgs e)
        {
            // Both outcomes re-enable the update image through ShowActivityIndicator(false).
            if (e.FileSaved == true)
            {
                ShowActivityIndicator(false);
            }
            else
            {
                ShowActivityIndicator(false);
            }
        }

        private void OnProgressValueChanged(object sender, ProgressEventArgs e)
        {
            try
            {

                DownloadProgressBar.Progress = e.ProgressP;
                // ProgressP is a fraction, so 0.456 becomes 45.6 and Convert.ToInt32 rounds to 46
                // (exact halves round to even). At 1.0 or above, the value is clamped to 100, the
                // update image is hidden and the download is marked complete.
                Percentage = Convert.ToInt32(e.ProgressP * 100);
                if (Percentage >= 100)
                {
                    ImgUpdate.IsVisible = false;
                    IsDownloadComplete = true;
                    Percentage = 100;
                }
                lblPercentage.Text = Percentage.ToString() + " %";
            }
            catch (Exception ex) { }
        }

        public void ShowActivityIndicator(bool IsShow)
        {
            try
            {
                // Only the false case acts; callers that pass true disable the update image
                // themselves.
                if (IsShow == false)
                {
                    ImgUpdate.IsEnabled = true;                    
                }
            }
            catch (Exception ex) { }
        }
    }
}
