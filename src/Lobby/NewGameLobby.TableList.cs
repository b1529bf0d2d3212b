using System;
using System.Linq;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Lobby;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewGameLobby : ContentPage, IDisposable
    {
        private GameLobbyViewModel vm = new GameLobbyViewModel();
        private string GameTypeTab = "";
        private bool IsTapped;

        /// <summary>
        /// The cash game lobby: the server's tables as a list (or two to a row after the rotate gesture).
        /// </summary>
        public NewGameLobby()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = vm;
            InitializeComponent();
            TableList1.ItemTemplate = CreateTableRowTemplate();
            TableList2.FlowColumnTemplate = new DataTemplate(new GameRowTemplate(this).LoadDataTemplate);
        }

        private sealed partial class GameRowTemplate
        {
            private object[] parentValues;

            internal GameRowTemplate(NewGameLobby root)
            {
                parentValues = new object[] { root };
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                IsTapped = false;
                MessagingCenter.Subscribe<App, string>(this, "JoinTableFailed", (sender, message) => CustomToast.ShortMessage(message));
                BindTables();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewGameLobby-OnAppearing " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<App, string>(this, "JoinTableFailed");
        }

        /// <summary>
        /// Reads the tables of the chosen game type and shows them.
        /// </summary>
        public async void BindTables()
        {
            try
            {
                vm.IsBusy = true;
                await vm.GetCashTables(GameTypeTab);
                TableList1.ItemsSource = vm.LobbyTables;
                TableList2.FlowItemsSource = vm.LobbyTables;
                ImgNoDataFound.IsVisible = vm.LobbyTables.Count == 0;
                vm.IsBusy = false;
            }
            catch (Exception ex)
            {
                vm.IsBusy = false;
                ModCommon.TraceLog("Error NewGameLobby-BindTables " + ex.Message);
            }
        }

        /// <summary>
        /// A game-type tab tapped (its parameter: "" for all, "HOLDEM", "OMAHA"): shows the tab and its tables.
        /// </summary>
        void OnTab_Tapped(object sender, EventArgs e)
        {
            GameTypeTab = LobbyTabs.Show(this, (string)((TappedEventArgs)e).Parameter);
            BindTables();
        }

        void Cell_Rotated(object sender, MR.Gestures.RotateEventArgs e) => LobbyTabs.Rotate(TableList1, TableList2);

        /// <summary>
        /// A table tapped: opens it when the player is at it already; otherwise joins it, within the table limit,
        /// asking first for the password of a private table.
        /// </summary>
        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (!(e.Item is CashTableData table) || IsTapped)
                    return;
                IsTapped = true;
                await vm.GetActiveTables();
                var open = vm.Items.FirstOrDefault(t => t.IsTable && t.tableid == table.TableID);
                if (open != null)
                {
                    ModCommon.ImplemultiTable.NotifyMultiGameTableControl(open);
                    if (!ModCommon.IsGameTableOpen)
                        MessagingCenter.Send<App, bool>(App.CurrentApp, "ShowTableGameTable", true);
                }
                else if (ModCommon.ActiveGameList.Count + 1 > ModCommon.MaxTableOpenCount)
                {
                    CustomToast.LongMessage("You can play " + ModCommon.MaxTableOpenCount.ToString() + " tables at a time!!!");
                }
                else if (table.IsPassword)
                {
                    var panel = new PasswordProtectedPanel();
                    panel.ProtectedTableCommand += (ok, password) =>
                    {
                        if (ok)
                            SendJoinTable(table, password);
                    };
                    await PopupNavigation.Instance.PushAsync(panel);
                }
                else
                {
                    SendJoinTable(table, "");
                }
                IsTapped = false;
            }
            catch (Exception ex)
            {
                IsTapped = false;
                ModCommon.TraceLog("Error NewGameLobby-Handle_ItemTapped " + ex.Message);
            }
        }

        /// <summary>
        /// Asks the server for a seat at the table with the password the player typed (empty for an open table); its
        /// answer opens the table or tells why not.
        /// </summary>
        private void SendJoinTable(CashTableData table, string password)
        {
            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("JOINTABLE\t" + table.TableID + "\t" + password + "\n");
            MessagingCenter.Send(App.CurrentApp, "ActiveTableListAndCount");
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<App, string>(this, "JoinTableFailed");
            TableList2.FlowItemsSource = null;
        }
    }
}
