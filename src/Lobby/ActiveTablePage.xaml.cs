/*
 * Drives a lobby page that lists the player's active game tables and watched tournament tables in
 * two tabs, and opens the table the player taps. The constructor binds the page to a
 * GameLobbyViewModel and subscribes to app-wide MessagingCenter messages. Those messages carry
 * refresh requests, watcher additions and removals, and menu toggles from elsewhere in the app to
 * the view model or to the page's own refresh methods. A refresh fetches tables through the view
 * model, and SetTab then points the flow list at vm.Items or vm.WatcherItems, depending on
 * ActiveTab, which persists between refreshes. A tapped item is stored in TableData and handed to
 * the multi-table control on the main thread, while IsTapped blocks repeat taps.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Lobby;
using MisaZa.Views.IPhone;
using MisaZa.Views.Menu;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static MisaZa.UtilityClasses.ModCommon;

namespace MisaZa.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActiveTablePage : ContentPage, System.IDisposable
    {
        /// <summary>
        /// Identifier sent with "CloseTableFromActiveList": the plain table id for a table, or
        /// "tournamentId-tableId" for a tournament table.
        /// </summary>
        private string TableID;
        /// <summary>
        /// Holds the dynamic item from the first accepted tap until OnTableTap passes it on.
        /// </summary>
        private dynamic TableData;
        private bool IsTapped = false;
        /// <summary>
        /// This instance is also the BindingContext, and its Items and WatcherItems collections
        /// feed the two tabs.
        /// </summary>
        GameLobbyViewModel vm = new GameLobbyViewModel();
        /// <summary>
        /// Remembers the tab on screen, "Active" or "Watcher", so BindDataToListView redisplays
        /// that tab after reloading instead of switching back to Active.
        /// </summary>
        string ActiveTab = "Active";
        /// <summary>
        /// Set once Dispose(bool) has run, so later calls return at once.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Disposed in Dispose(true); it is built over a zero pointer with ownsHandle false, so
        /// disposing it closes no OS handle.
        /// </summary>
        System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(System.IntPtr.Zero, false);

        /// <summary>
        /// Function to call Active Page
        /// </summary>
        public ActiveTablePage()
        {
            // The view model becomes the binding context before InitializeComponent, so bindings
            // created from the XAML resolve against it.
            BindingContext = vm;
            InitializeComponent();
            // The view model raises this event, and the page answers with a full reload of the
            // list.
            vm.UpdateActiveTableLobby += () =>
            {
              BindDataToListView();
            };
            // Every subscription passes Application.Current cast to App as the source, so only
            // messages sent by that App instance reach these handlers.
            MessagingCenter.Subscribe<App>((App)Application.Current, "SetMenuOptionTabActive", (sender) =>
            {
                Menuoption();
            });

            //Live Update call
            MessagingCenter.Subscribe<App>((App)Application.Current, "ActiveTableList", (sender) =>
            {
                // "ActiveTableList" refreshes only the count, not the rows.
                GetActiveTablesCount();
            });
            MessagingCenter.Subscribe<App>((App)Application.Current, "LoadValuesAfterLogin", (sender) =>
            {
                GetActiveTablesCount();
            });

            // Watcher changes go straight into the view model's collections and appear when the
            // list is bound to WatcherItems.
            MessagingCenter.Subscribe<App, TournamentInfo>((App)Application.Current, "AddTourneyWatcherTables", (sender, ObjData) =>
            {
                vm.AddWatcherTourney(ObjData);
            });
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "RemoveTourneyWatcherTables", (sender, TableId) =>
            {
                vm.CloseWatcherFromTable(TableId);
            });
            MessagingCenter.Subscribe<App>((App)Application.Current, "ActiveTableListAndCount", (sender) =>
            {
                // The refresh is posted to the main thread because it changes ActiveTableList and
                // other controls, and any exception thrown while starting it is dropped.
                Device.BeginInvokeOnMainThread(() => {
                    try
                    {
                        UpdateActivePlayerList();
                    }
                    catch (Exception) { }
                });
            });
        }
        /// <summary>
        /// Update Active Player LIst
        /// </summary>
        public async void UpdateActivePlayerList()
        {
            try
            {
                // The four-second wait delays both the count refresh and the list reload after the
                // message arrives.
                await System.Threading.Tasks.Task.Delay(4000);
                GetActiveTablesCount();
                BindDataToListView();
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Get Active Table Count
        /// </summary>
        public async void GetActiveTablesCount()
        {
            // Only the view model's count is refreshed here; the rows in the list are left as they
            // are.
            await vm.GetActiveTablesCount();
            Device.BeginInvokeOnMainThread(() =>
            {
            });
        }

        /// <summary>
        /// Function to set Menu option
        /// </summary>
        public void Menuoption()
        {
            try
            {
                // Play-money users get the IPhoneMenuOption panel and others get MenuOption;
                // FrameTourn is set along with whichever panel is toggled, so the two always share
                // one visibility.
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// A background tap only closes an open menu and never opens one, unlike Menuoption, which
        /// toggles.
        /// </summary>
        void OnImageBGTap(object sender, EventArgs args)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
            }
            catch (System.Exception ex) { ModCommon.TraceLog("Error OnImageBGTap " + ex.Message.ToString()); }
        }

        /// <summary>
        /// Function to Close Watcher Table
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public async void OnCloseTable(Object sender, EventArgs args)
        {
            try
            {
                ActiveTableList.IsEnabled = false;
                vm.IsBusy = true;

                // The close control is a BoxView whose BindingContext is the row's
                // ActiveTableTabModel; another sender type or context throws, and the catch
                // re-enables the list.
                GameLobbyViewModel.ActiveTableTabModel NObjData = (GameLobbyViewModel.ActiveTableTabModel)((BoxView)sender).BindingContext;

                // Example: tableid 42 gives "42" for a table, while tableid 42 in tournament 7
                // gives "7-42".
                if (NObjData.IsTable)
                {
                    TableID = NObjData.tableid.ToString();
                }
                else
                {
                    TableID = NObjData.Tournamentid.ToString() + "-" + NObjData.tableid.ToString();
                }

                // The subscriber to this message does the actual closing; the page only drops the
                // row from the watcher list afterwards.
                MessagingCenter.Send<App, string>((App)Application.Current, "CloseTableFromActiveList", TableID);

                ActiveTableList.IsEnabled = true;
                vm.IsBusy = false;
                // The row is removed after the list is re-enabled, and if removal throws, the
                // catch restores the same state again.
                vm.RemoveWatcherTourney(NObjData);
            }
            catch (System.Exception ex)
            {
                ActiveTableList.IsEnabled = true;
                vm.IsBusy = false;
                ModCommon.TraceLog("Error ActiveTab-OnCloseTable " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// On Appearing
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Clears any tap guard left set, so the list accepts a tap each time the page
                // appears.
                IsTapped = false;
                BindDataToListView();
                GetActiveTablesCount();
                // Passing false hides the menu panel and FrameTourn, so the page always appears
                // with the menu closed.
                MenuOption_OnMenuClicked(false);
            }
            catch (System.Exception ex) { ModCommon.TraceLog("Error ActiveTab-OnAppearing " + ex.Message.ToString()); }
        }

        /// <summary>
        /// Bind Data To List View
        /// </summary>
        public async void BindDataToListView()
        {
            try
            {
                // The list is disabled and the busy state shown while tables load, and both are
                // restored on success and in the catch.
                vm.IsBusy = true;
                ActiveTableList.IsEnabled = false;
                await vm.GetActiveTables();
                // Clearing the source first makes the assignment in SetTab a real change even when
                // it sets the same collection object, so the list rebinds.
                ActiveTableList.FlowItemsSource = null;
                SetTab(ActiveTab);
                ActiveTableList.IsEnabled = true;
                vm.IsBusy = false;
            }
            catch (System.Exception ex)
            {
                ActiveTableList.IsEnabled = true;
                vm.IsBusy = false;
                ModCommon.TraceLog("Error ActiveTab-BindDataToListView " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Handle Item Tapped event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;
                // IsTapped is the guard against double taps: only the first tap opens a game until
                // OnTableTap or an error clears the flag, and OnAppearing resets it. TableData is
                // kept from that first tap, as OnTableTap reads it when it runs.
                if (!IsTapped)
                {
                    IsTapped = true;
                    TableData = e.Item;
                    // The loading screen is awaited first, and OnTableTap is then started without
                    // waiting for the table to open.
                    await ModCommon.ShowGamePageLoading();
                    OnTableTap();
                }
            }
            catch (Exception ex)
            {
                IsTapped = false;
                ModCommon.TraceLog("Error ActiveTables-Handle_ItemTapped " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// function to load the Table
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task OnTableTap()
        {
            // The work is only posted to the main thread, so the returned task completes once it
            // is queued, before the table opens.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The tapped row goes to the multi-table control, and the game table page is
                    // requested by message only when no game table is open yet.
                    MisaZa.UtilityClasses.ModCommon.ImplemultiTable.NotifyMultiGameTableControl(TableData);
                    if (!ModCommon.IsGameTableOpen)
                    {
                        MessagingCenter.Send<App, bool>((App)Application.Current, "ShowTableGameTable", true);
                    }
                    ModCommon.ClosePopupPage();
                    // The tap guard is cleared here on success, or in the catch below, which
                    // allows the next tap.
                    IsTapped = false;
                }
                catch (System.Exception ex)
                {
                    IsTapped = false;
                    ModCommon.TraceLog("Error ActiveTables-OpenTableFromActive [INNER] " + ex.Message.ToString() + ex.StackTrace.ToString());
                }
            });
        }


        /// <summary>
        /// Click Event of Active TAb
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Active_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                SetTab("Active");
            }
            catch (System.Exception ex) { ModCommon.TraceLog("Error ActiveTables-Active_Clicked " + ex.Message.ToString()); }
        }

        /// <summary>
        /// Click Event of Watcher tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Watcher_Clicked(object sender, System.EventArgs e)
        {
            try
            {
                SetTab("Watcher");
            }
            catch (System.Exception ex) { ModCommon.TraceLog("Error ActiveTables-Watcher_Clicked " + ex.Message.ToString()); }
        }

        /// <summary>
        /// Function to set header tab
        /// </summary>
        /// <param name="Header"></param>
        private void SetTab(string Header)
        {
            try
            {
                // Any header other than "Active" or "Watcher" changes nothing. In both branches
                // the empty-list label shows for an empty collection, and for a null collection it
                // keeps its previous visibility.
                if (Header == "Active")
                {
                    ImgActiveTabBG.Opacity = 1;
                    ImgWatcherTabBG.Opacity = 0;
                    ActiveTab = "Active";
                    // Example: three entries in vm.Items hide lblActiveTable, and zero entries
                    // show it.
                    ActiveTableList.FlowItemsSource = vm.Items;
                    if (vm.Items != null)
                    {
                        if (vm.Items.Count > 0)
                        {
                            lblActiveTable.IsVisible = false;
                        }
                        else
                        {
                            lblActiveTable.IsVisible = true;
                        }
                    }
                }
                else if (Header == "Watcher")
                {
                    ImgWatcherTabBG.Opacity = 1;
                    ImgActiveTabBG.Opacity = 0;
                    ActiveTab = "Watcher";
                    // The same rules apply to the watcher list, with the opacities swapped so that
                    // only the watcher tab background shows.
                    ActiveTableList.FlowItemsSource = vm.WatcherItems;
                    if (vm.WatcherItems != null)
                    {
                        if (vm.WatcherItems.Count > 0)
                        {
                            lblActiveTable.IsVisible = false;
                        }
                        else
                        {
                            lblActiveTable.IsVisible = true;
                        }
                    }
                }
            }
            catch (System.Exception ex) { ModCommon.TraceLog("Error ActiveTab-SetTab " + ex.Message.ToString()); }
        }

        /// <summary>
        /// Function to open/close Menu option
        /// </summary>
        /// <param name="IsClick"></param>
        void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                // IsClick true shows the panel and false hides it, so this sets a known state
                // rather than toggling as Menuoption does.
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IsClick)
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (IsClick)
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                    else
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
            }
            catch (System.Exception ex) { ModCommon.TraceLog("Error ActiveTab-MenuOption_OnMenuClicked " + ex.Message.ToString()); }
        }
        /// <summary>
        /// The finalizer calls the public Dispose, so the disposing branch also runs on this path.
        /// </summary>
        ~ActiveTablePage()
        {
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is suppressed, so the disposing work is not
            // repeated.
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // This guard turns repeat calls into no-ops, whether they come from user code or the
            // finalizer.
            if (disposed)
                return;
            if (disposing)
            {
                handle.Dispose();
            }
            disposed = true;
        }
    }
}
