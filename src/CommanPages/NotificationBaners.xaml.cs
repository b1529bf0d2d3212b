/*
 * Shows a page whose web view loads the app notification page from the server base URL, after
 * first showing a dark blank page for one second. The constructor sets the view model as binding
 * context, builds the XAML and then starts the load without awaiting it. The close button pops the
 * top popup, and disappearing raises PopupClose.
 */
using MisaZa.LanguageHelpers;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.CommanPages;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace MisaZa.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationBaners
    {

        /// <summary>
        /// Raised from OnDisappearing, after the base handler has run.
        /// </summary>
        public event PopupCloseEvent PopupClose;

        CommonPagesViewModel vm = new CommonPagesViewModel();
        public NotificationBaners()
        {
            BindingContext = vm;
            InitializeComponent();
            // Async void, so the constructor returns before the delay ends.
            GetNotificationList();

        }
        public async void GetNotificationList()
        {
            try
            {
                UrlWebViewSource liveSource = new UrlWebViewSource();
                liveSource.Url = ModCommon.BaseURL + "/app/AppNotification.asp";  

                HtmlWebViewSource source = new HtmlWebViewSource();
	            // The dark placeholder fills the view until the live URL replaces it one second
	            // later.
	            source.Html = "<html><body bgcolor=\"#040615\"></body></html>";
	            WV_AppNotifications.Source = source;
	            await Task.Delay(1000);
	            WV_AppNotifications.Source = liveSource;
            }
            catch (Exception)
            {
            }
        }

     

        private void OnOK(VisualElement sender, TouchCompletedEventArgs args)
        {
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when a popup is on the stack.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopAsync();
            }
            catch (Exception)
            {
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // False leaves the default back-button handling in place.
            return false;
        }
        protected override void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
                PopupClose?.Invoke();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error NotificationBaners OnDisappearing " + e.Message);
            }
        }


    }
}
