using MisaZa.UtilityClasses;
using MisaZa.ViewModels;
using MisaZa.Views.CommanPages;
using MisaZa.Views.GameTables;
using MisaZa.Views.Lobby;
using MisaZa.Views.LOGIN;
using MisaZa.Views.Profile;
using Plugin.Multilingual;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        #region Public Variable
        public static MainUserViewModel objMainUserViewModel = new MainUserViewModel();
        public static App CurrentApp;
        public static double DisplayScaleX = 1;
        public static double DisplayScaleY = 1;
        public static double DisplayScreenWidth = 360;
        public static double DisplayScreenHeight = 640;
        public static double DSF = 1;
        public static double BarHeight = 0;
        public bool IsSelectedGameLobby;
        /// <summary>The plain loading popup shown while a table opens; it goes when the table page has opened.</summary>
        public readonly PopupPage GameLoadingPage = new PopupPage { Content = new LoadingPage(), CloseWhenBackgroundIsClicked = false };
        #endregion

        public App()
        {
            InitializeComponent();
            CurrentApp = this;
            objMainUserViewModel = new MainUserViewModel();
            ModCommon.SetFaceCard();
            // The game table: the multi-table control and the page that opens for the table last joined.
            ModCommon.ImplemultiTable = new MultiGameTable();
            ModCommon.IsGameTableOpen = false;
            MessagingCenter.Subscribe<App, bool>(this, "ShowTableGameTable", (sender, show) =>
            {
                if (show && sender == this) MultiGameTable.Current.OpenGameTable();
            });
            MessagingCenter.Subscribe<App>(this, "AddGameLoadingPage", (sender) =>
            {
                if (sender == this && !PopupNavigation.Instance.PopupStack.Contains(GameLoadingPage))
                    PopupNavigation.Instance.PushAsync(GameLoadingPage);
            });
            // An active table's close box: the open table of that id closes and leaves the server.
            MessagingCenter.Subscribe<App, string>(this, "CloseTableFromActiveList", (sender, tableId) =>
            {
                if (sender == this) MultiGameTable.Current.CloseTable(tableId);
            });
            try
            {
                // The first start asks for the language; a later one applies the stored language and signs in.
                if (SettingsImplementationChanges.ShowLangPopup == "")
                {
                    MainPage = new LanguagePageIOS("App");
                }
                else
                {
                    CrossMultilingual.Current.CurrentCultureInfo = new CultureInfo(SettingsImplementationChanges.Lang);
                    MainPage = new LoginPage(new MainTabPage());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error App-App " + ex.Message);
            }
        }

        /// <summary>
        /// The navigation bar's back icon: goes back to the page before.
        /// </summary>
        private async void OnNavBackTapped(object sender, EventArgs e)
        {
            try
            {
                if (MainPage.Navigation.NavigationStack.Count > 1)
                    await MainPage.Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error App-OnNavBackTapped " + ex.Message);
            }
        }

        /// <summary>
        /// The navigation bar's menu icon: opens or closes the page's menu.
        /// </summary>
        private void OnNavMenuTapped(object sender, EventArgs e)
        {
            try
            {
                MessagingCenter.Send(this, "SetMenuOptionTabActive");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error App-OnNavMenuTapped " + ex.Message);
            }
        }
    }
}
