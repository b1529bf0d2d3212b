using MisaZa.UtilityClasses;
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

        /// <summary>The player's open tables; one page for the whole session, as its subscriptions last as long.</summary>
        private ActiveTablePage activeTablePage;
        private bool IsLoaded;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (!IsLoaded)
            {
                IsLoaded = true;
                activeTablePage = new ActiveTablePage();
                MessagingCenter.Send(App.CurrentApp, "LoadValuesAfterLogin");
            }
        }

        /// <summary>
        /// Opens the cash game lobby.
        /// </summary>
        async void OnGameLobbyTapped(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new NewGameLobby());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OnGameLobbyTapped " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the tournament lobby.
        /// </summary>
        async void OnTourneyLobbyTapped(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(new NewTourneyLobby());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OnTourneyLobbyTapped " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the player's active tables.
        /// </summary>
        async void OnActiveTablesTapped(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushAsync(activeTablePage);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OnActiveTablesTapped " + ex.Message);
            }
        }
    }
}
