/*
 * Tournament lobby logic. connection sets a TournamentViewModel as the binding context and reloads
 * the list whenever the App sends TourneyRegistrationChanged. Each appearance, each game-type tab
 * and each filter reset runs LoadTourneyList, which fetches the tournaments for GameTypeTab and
 * binds them to the grid. The first load that finds running tournaments the player is registered
 * in fills ModCommon.RunningTourneyList and opens an AutoPopupTournament. The menu subscription
 * lasts only while the page is shown; the registration subscription lasts until Dispose.
 */
using System;
using System.Linq;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Tournament;
using MisaZa.Views.GlobalTournaments;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MisaZa.Views.Lobby
{
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// Created in connection, and every other method uses it, so connection must run before any
        /// of them.
        /// </summary>
        private TournamentViewModel vm;
        /// <summary>
        /// The game type filter: "" for all, "HOLDEM" or "OMAHA". It is passed to GetTournaments on
        /// every load.
        /// </summary>
        private string GameTypeTab = "";
        /// <summary>
        /// Set once the running-tournaments popup has been opened and never reset, so each page
        /// instance makes the offer at most once.
        /// </summary>
        private bool IsAutoPopupShown;

        /// <summary>
        /// Sets up the view model and the messages the lobby listens to.
        /// </summary>
        private void connection()
        {
            try
            {
                NavigationPage.SetHasNavigationBar(this, false);
                vm = new TournamentViewModel(0);
                BindingContext = vm;
                MessagingCenter.Subscribe<App, string>(this, "TourneyRegistrationChanged", (sender, tourId) => LoadTourneyList());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewTourneyLobby-connection " + ex.Message);
            }
        }

        private object LoadTourneyListTemplate()
        {
            return CreateTourneyTemplate().CreateContent();
        }

        private object LoadTourneyFlowTemplate()
        {
            return LoadTourneyTemplate();
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Toggles the menu: it opens when neither menu view is visible and closes
                // otherwise.
                MessagingCenter.Subscribe<App>(this, "SetMenuOptionTabActive", (sender) => MenuOption_OnMenuClicked(!MenuOption.IsVisible && !IPhoneMenuOption.IsVisible));
                LoadTourneyList();
                // Every appearance starts with the menu and FrameTourn hidden.
                MenuOption_OnMenuClicked(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewTourneyLobby-OnAppearing " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<App>(this, "SetMenuOptionTabActive");
        }

        /// <summary>
        /// Reads the tournaments of the chosen game type; the first time, offers to open the running ones the player is in.
        /// </summary>
        public async void LoadTourneyList()
        {
            try
            {
                // IsBusy is cleared on both the normal path and the failing one.
                vm.IsBusy = true;
                await vm.GetTournaments(GameTypeTab);
                // Only TourneyList2 is bound here; Cell_Rotated swaps its visibility with
                // TourneyList1.
                TourneyList2.FlowItemsSource = vm.Items;
                ImgNoDataFound.IsVisible = vm.Items.Count == 0;
                vm.IsBusy = false;
                // A tournament counts as running only if the player is registered and Status is
                // exactly "Running". For example, three items of which only one is both registered
                // and running give a list of one.
                var running = vm.Items.Where(t => t.IsRegistered && t.Status == "Running").ToList();
                // The popup is also skipped when an AutoPopupTournament is already on the popup
                // stack; the flag then stays false, so a later load can try again.
                if (!IsAutoPopupShown && running.Count > 0 && !PopupNavigation.Instance.PopupStack.Any(p => p is AutoPopupTournament))
                {
                    IsAutoPopupShown = true;
                    // The shared list is rebuilt from scratch so it holds only this load's running
                    // tournaments.
                    ModCommon.RunningTourneyList.Clear();
                    foreach (var t in running)
                        ModCommon.RunningTourneyList.Add(new RunningTourneyData { TournamentId = t.TourID, TournamentName = t.TourName, TournamentGameType = t.ShowGameType });
                    await PopupNavigation.Instance.PushAsync(new AutoPopupTournament { IsPageOpen = true });
                }
            }
            catch (Exception ex)
            {
                vm.IsBusy = false;
                ModCommon.TraceLog("Error NewTourneyLobby-LoadTourneyList " + ex.Message);
            }
        }

        void OnAllTab_Tapped(object sender, EventArgs e) => SetTab("");

        void OnBtnTexasTab_Tapped(object sender, EventArgs e) => SetTab("HOLDEM");

        void OnBtnOmahaTab_Tapped(object sender, EventArgs e) => SetTab("OMAHA");

        /// <summary>
        /// Shows the tab of a game type ("" for all) and its tournaments.
        /// </summary>
        private void SetTab(string gameType)
        {
            // LobbyTabs.Show returns its argument even after a logged error, so the view model's
            // filter and GameTypeTab always end up equal.
            vm.GameTypeFilter = GameTypeTab = LobbyTabs.Show(this, gameType);
            LoadTourneyList();
        }

        /// <summary>
        /// Opens or closes the filter panel (with the icon legend).
        /// </summary>
        void OnBtnTourneyFilter_Tapped(object sender, EventArgs e)
        {
            try
            {
                TourneyFilterOption.IsVisible = !TourneyFilterOption.IsVisible;
                FrameTourn.IsVisible = TourneyFilterOption.IsVisible;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewTourneyLobby-OnBtnTourneyFilter_Tapped " + ex.Message);
            }
        }

        /// <summary>
        /// The filter panel's reset: back to all tournaments, the panel closed.
        /// </summary>
        void ItemClicked_Reset(object sender, EventArgs e)
        {
            TourneyFilterOption.IsVisible = false;
            FrameTourn.IsVisible = false;
            // This also reloads the list.
            SetTab("");
        }

        /// <summary>
        /// A tournament tapped: opens its details.
        /// </summary>
        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // A tap on anything other than a TourneyListData is ignored.
                if (!(e.Item is TourneyListData tourney))
                    return;
                // The details page gets its own view model for the tapped tournament; long.Parse
                // throws on a non-numeric TourID, and the catch logs that.
                var details = new TournamentGameDetails { BindingContext = new TournamentViewModel(0) { TourID = long.Parse(tourney.TourID) } };
                await Navigation.PushAsync(details);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewTourneyLobby-Handle_ItemTapped " + ex.Message);
            }
        }

        void Cell_Rotated(object sender, MR.Gestures.RotateEventArgs e) => LobbyTabs.Rotate(TourneyList1, TourneyList2);

        /// <summary>
        /// A tap on the background closes the open menu or filter panel.
        /// </summary>
        void OnImageBGTap(object sender, EventArgs e)
        {
            MenuOption_OnMenuClicked(false);
            TourneyFilterOption.IsVisible = false;
        }

        /// <summary>
        /// Opens or closes the menu: the play-money menu for a play-money player, the side menu for the others.
        /// </summary>
        void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                // Only the menu that matches the player type changes; the other one keeps its
                // visibility.
                if (ModCommon.IsPlayMoneyUser)
                    IPhoneMenuOption.IsVisible = IsClick;
                else
                    MenuOption.IsVisible = IsClick;
                FrameTourn.IsVisible = IsClick;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewTourneyLobby-MenuOption_OnMenuClicked " + ex.Message);
            }
        }

        public void Dispose()
        {
            // Removes both subscriptions, including the menu one that OnDisappearing may already
            // have removed, and unbinds the grid from the view model's items.
            MessagingCenter.Unsubscribe<App, string>(this, "TourneyRegistrationChanged");
            MessagingCenter.Unsubscribe<App>(this, "SetMenuOptionTabActive");
            TourneyList2.FlowItemsSource = null;
        }
    }
}
