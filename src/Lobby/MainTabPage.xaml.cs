using MisaZa.UtilityClasses;
using MisaZa.Views.CommanPages;
using MisaZa.Views.Profile;
using Rg.Plugins.Popup.Services;
using MisaZa.Views.Cashier;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Lobby
{
    /// <summary>
    /// The home page once signed in: it opens the app's pages.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTabPage : ContentPage
    {
        public MainTabPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        private CloseApplicationPopup objCloseApplicationPopup;

        /// <summary>
        /// The back key asks whether to close the app.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                if (objCloseApplicationPopup == null || !objCloseApplicationPopup.IsPageOpen)
                {
                    objCloseApplicationPopup = new CloseApplicationPopup();
                    objCloseApplicationPopup.IsPageOpen = true;
                    PopupNavigation.Instance.PushAsync(objCloseApplicationPopup);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OnBackButtonPressed " + ex.Message);
            }
            return true;
        }

        /// <summary>The player's open tables and the two lobbies; one page of each for the whole session, as the
        /// active tables' subscriptions last as long and the tournament lobby offers the running tournaments once.</summary>
        private ActiveTablePage activeTablePage;
        private NewGameLobby gameLobby;
        private NewTourneyLobby tourneyLobby;
        private bool IsLoaded;

        /// <summary>
        /// Shows the update or maintenance notice that the sign-in reply asked for.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                if (!IsLoaded)
                {
                    IsLoaded = true;
                    activeTablePage = new ActiveTablePage();
                    MessagingCenter.Send(App.CurrentApp, "LoadValuesAfterLogin");
                }
                string status = App.objMainUserViewModel.AppVersionStatus;
                if (status != "")
                {
                    App.objMainUserViewModel.AppVersionStatus = "";
                    PopupNavigation.Instance.PushAsync(new UpdateAppVersion(status));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OnAppearing " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the notifications.
        /// </summary>
        private void OnNotificationsTapped(object sender, EventArgs args)
        {
            try
            {
                PopupNavigation.Instance.PushAsync(new NotificationBaners());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OnNotificationsTapped " + ex.Message);
            }
        }

        /// <summary>
        /// Opens a page over this one.
        /// </summary>
        async void OpenPage(Page page)
        {
            try
            {
                await Navigation.PushAsync(page);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OpenPage " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the web page the tapped link names (the sponsor's page by its address).
        /// </summary>
        private void OnWebPageTapped(object sender, EventArgs args)
        {
            try
            {
                string callFrom = (string)((TappedEventArgs)args).Parameter;
                if (callFrom == "PrivacyPolicy" && Device.RuntimePlatform == Device.iOS)
                    callFrom = "IOSPrivacyPolicy";
                else if (callFrom == "Sponsor")
                    callFrom = ModCommon.BaseURL + "/app/sponsor.asp";
                PopupNavigation.Instance.PushAsync(new ProfileWebView(callFrom));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OnWebPageTapped " + ex.Message);
            }
        }

        void OnGameLobbyTapped(object sender, EventArgs e) => OpenPage(gameLobby = gameLobby ?? new NewGameLobby());

        void OnTourneyLobbyTapped(object sender, EventArgs e) => OpenPage(tourneyLobby = tourneyLobby ?? new NewTourneyLobby());

        void OnActiveTablesTapped(object sender, EventArgs e) => OpenPage(activeTablePage);

        /// <summary>
        /// Opens a popup above the page.
        /// </summary>
        async void OpenPopup(Rg.Plugins.Popup.Pages.PopupPage popup)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OpenPopup " + ex.Message);
            }
        }

        void OnSettingsTap(object sender, EventArgs args) => OpenPopup(new SettingPopup());

        void OnContactTap(object sender, EventArgs args) => OpenPopup(new ContactPopup());

        void OnFeedbackTap(object sender, EventArgs args) => OpenPopup(new FeedbackRecordList());

        void OnCareerTap(object sender, EventArgs args) => OpenPage(new Career.Career());

        /// <summary>
        /// Opens the cashier.
        /// </summary>
        async void OnCashierClicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushModalAsync(new NavigationPage(new CashierHomePage()));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OnCashierClicked " + ex.Message);
            }
        }
    }
}
