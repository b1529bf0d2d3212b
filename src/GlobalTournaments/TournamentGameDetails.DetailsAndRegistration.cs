/*
 * Shows a tournament's details. On appearing, the page loads the tournament through the view
 * model, and while it is shown it reloads whenever the app broadcasts TourneyRegistrationChanged.
 * LoadDetails shows either the Register or the Unregister label, depending on the player's
 * registration state. For a registered player it also broadcasts RemoveTourneyWatcherTables for
 * every table. Taps open the bounty popup, the registration popup (which gets this page's view
 * model), the withdrawal popup (whose TournyRegisterCommand calls LoadDetails), or a table. The
 * player's own table goes through the running-tourney lookup; any other table is added as a
 * watched table and handed to the multi-table control.
 */
using System;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.CommanPages;
using MisaZa.ViewModels.Lobby;
using MisaZa.ViewModels.Tournament;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace MisaZa.Views.GlobalTournaments
{
    public partial class TournamentGameDetails : ContentPage
    {
        /// <summary>
        /// Null when BindingContext is not a TournamentViewModel. Each handler below would then
        /// throw, and its catch only logs.
        /// </summary>
        private TournamentViewModel vm => BindingContext as TournamentViewModel;

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                NavigationPage.SetHasNavigationBar(this, false);
                // Subscribing here and unsubscribing in OnDisappearing ties the reload to the page
                // being shown. The tour id carried by the message is ignored, so any tournament's
                // change reloads this page.
                MessagingCenter.Subscribe<App, string>(this, "TourneyRegistrationChanged", (sender, tourId) => LoadDetails());
                LoadDetails();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails-OnAppearing " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<App, string>(this, "TourneyRegistrationChanged");
        }

        /// <summary>
        /// Reads the tournament's tables and players; offers to register or to unregister. A player who has joined
        /// stops watching its tables.
        /// </summary>
        public async void LoadDetails()
        {
            try
            {
                await vm.GetTournamentDetails();
                // A missing Tourney counts as not registered, so the Register label shows.
                bool registered = vm.Tourney != null && vm.Tourney.IsRegistered;
                lblRegister.IsVisible = !registered;
                lblUnregister.IsVisible = registered;
                if (registered)
                {
                    // Each message carries "tourId-tableId", the same "tournamentid-tableid" form
                    // that MultiGameTable.CloseTable cuts back to the table id at the first dash.
                    foreach (var table in vm.TableItems)
                        MessagingCenter.Send<App, string>(App.CurrentApp, "RemoveTourneyWatcherTables", vm.TourID + "-" + table.TableID);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails-LoadDetails " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the bounty details of the tournament.
        /// </summary>
        async void OnBountyInfoTapped(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new BountyTournamentInfo(vm.TourID));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails-OnBountyInfoTapped " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the registration, where the player chooses how to pay.
        /// </summary>
        async void OnRegisterTapped(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new TournamentRegistration(vm));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails-OnRegisterTapped " + ex.Message);
            }
        }

        /// <summary>
        /// Opens the withdrawal from the tournament.
        /// </summary>
        async void OnUnregisterTapped(object sender, EventArgs e)
        {
            try
            {
                var popup = new UnregisterTournament(vm.TourID);
                // The withdrawal popup calls LoadDetails when the registration may have changed,
                // so the labels refresh. A new popup is built on every tap, so the handlers do not
                // pile up.
                popup.TournyRegisterCommand += LoadDetails;
                await PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails-OnUnregisterTapped " + ex.Message);
            }
        }

        /// <summary>
        /// A table tapped: the player's own table opens; another is watched (it goes to the Watcher tab) and opens.
        /// </summary>
        void OnTableTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (!(e.Item is TourneyTableData table))
                    return;
                // A seated player's table is opened through the running-tourney lookup rather than
                // being added as a watched table.
                if (table.IsPlayerSeated)
                {
                    new CommonPagesViewModel().GetRunningTourneyData(vm.TourID.ToString());
                    return;
                }
                var info = new TournamentInfo
                {
                    TournamentId = vm.TourID.ToString(), TableId = table.TableID, TournamentName = vm.Tourney.TourName,
                    GameType = vm.Tourney.GameType, LevelTime = vm.Tourney.LevelTime, StartTime = vm.Tourney.StartAndTime
                };
                MessagingCenter.Send<App, TournamentInfo>(App.CurrentApp, "AddTourneyWatcherTables", info);
                // NotifyMultiGameTableControl adds the table to the open ids and makes it
                // LastTableId. If a page for a different table is already open, it replaces that
                // page. If no table page is open yet, the broadcast below asks for one.
                ModCommon.ImplemultiTable.NotifyMultiGameTableControl(GameLobbyViewModel.WatcherCard(info));
                if (!ModCommon.IsGameTableOpen)
                    MessagingCenter.Send<App, bool>(App.CurrentApp, "ShowTableGameTable", true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails-OnTableTapped " + ex.Message);
            }
        }
    }
}
