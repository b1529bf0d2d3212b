using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.WebCall;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MisaZa.ViewModels.Lobby
{
    /// <summary>
    /// The cash game lobby and the player's active tables.
    /// </summary>
    public class GameLobbyViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Asks the active tables page to read the tables again.</summary>
        public event Action UpdateActiveTableLobby;

        /// <summary>
        /// A card of the active tables page: a cash table, a tournament table, or a tournament table watched.
        /// </summary>
        public class ActiveTableTabModel
        {
            public bool IsTable { get; set; }
            public string tableid { get; set; }
            public string Tournamentid { get; set; }
            public string TableName { get; set; }
            public string TournamentName { get; set; }
            public string Blinds { get; set; }
            public string TotalPlayers { get; set; }
            public string GameType { get; set; }
            public int LevelTime { get; set; }
            public string StartTime { get; set; }
            public bool IsWatcher { get; set; }
            public bool IsTourney => !IsTable;
            public string ImageUrl => AnimationCLS.Image_RowBg;
            public string DisplayTableName => TableName;
            public string DisplayTournamentName => TournamentName;
            public string ShowStartDateTime => StartTime;
            public string ShowGameType => GameType == "OMAHA" ? "Icon_Omaha" : "Icon_Holdem";
        }

        private bool _IsBusy;
        public bool IsBusy { get => _IsBusy; set { _IsBusy = value; OnPropertyChanged(); } }

        private bool _IsRefreshing;
        public bool IsRefreshing { get => _IsRefreshing; set { _IsRefreshing = value; OnPropertyChanged(); } }

        private string _Password = "";
        public string Password { get => _Password; set { _Password = value; OnPropertyChanged(); } }

        public ObservableCollection<ActiveTableTabModel> Items { get; private set; } = new ObservableCollection<ActiveTableTabModel>();
        public ObservableCollection<ActiveTableTabModel> WatcherItems { get; } = new ObservableCollection<ActiveTableTabModel>();
        public ObservableCollection<CashTableData> LobbyTables { get; private set; } = new ObservableCollection<CashTableData>();

        public ICommand ActiveTableRefreshCommand { get; }
        public ICommand RefreshCommand { get; }

        public GameLobbyViewModel()
        {
            ActiveTableRefreshCommand = new Command(() =>
            {
                IsRefreshing = false;
                UpdateActiveTableLobby?.Invoke();
            });
            RefreshCommand = new Command(async () =>
            {
                await GetCashTables();
                IsRefreshing = false;
            });
        }

        /// <summary>
        /// Reads the cash tables of the lobby, keeping those of the game type given ("" for all).
        /// </summary>
        public async Task GetCashTables(string gameType = "")
        {
            try
            {
                string reply = await WebServiceCall.GetDataFromAPI("GetCashTables", new { Email = App.objMainUserViewModel.UserEmail });
                var tables = JsonConvert.DeserializeObject<List<CashTableData>>(reply) ?? new List<CashTableData>();
                LobbyTables = new ObservableCollection<CashTableData>(tables.Where(t => gameType == "" || t.GameType == gameType));
                OnPropertyChanged(nameof(LobbyTables));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel-GetCashTables " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the player's tables from the server: the cards of the Active tab, the open tables and the table limit.
        /// </summary>
        public async Task GetActiveTables()
        {
            try
            {
                var tables = await ReadActiveTables();
                Items = new ObservableCollection<ActiveTableTabModel>(tables);
                OnPropertyChanged(nameof(Items));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel-GetActiveTables " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the tables the player has open and how many the player may open.
        /// </summary>
        public async Task GetActiveTablesCount()
        {
            try
            {
                await ReadActiveTables();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel-GetActiveTablesCount " + ex.Message);
            }
        }

        private async Task<List<ActiveTableTabModel>> ReadActiveTables()
        {
            string reply = await WebServiceCall.GetDataFromAPI("GetActiveTables", new { Email = App.objMainUserViewModel.UserEmail });
            var answer = JObject.Parse(reply);
            var tables = answer["Tables"].ToObject<List<ActiveTableTabModel>>();
            ModCommon.MaxTableOpenCount = (int)answer["MaxTables"];
            ModCommon.ActiveGameList = tables.Cast<object>().ToList();
            return tables;
        }

        /// <summary>
        /// Adds a watched tournament table to the Watcher tab.
        /// </summary>
        public void AddWatcherTourney(TournamentInfo info)
        {
            try
            {
                if (WatcherItems.Any(w => w.Tournamentid == info.TournamentId && w.tableid == info.TableId))
                    return;
                WatcherItems.Add(WatcherCard(info));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel-AddWatcherTourney " + ex.Message);
            }
        }

        /// <summary>
        /// The card of a watched tournament table.
        /// </summary>
        public static ActiveTableTabModel WatcherCard(TournamentInfo info) => new ActiveTableTabModel
        {
            IsTable = false, IsWatcher = true, tableid = info.TableId, Tournamentid = info.TournamentId,
            TournamentName = info.TournamentName, GameType = info.GameType, LevelTime = info.LevelTime, StartTime = info.StartTime
        };

        /// <summary>
        /// Takes a watched table, keyed "tournamentid-tableid", off the Watcher tab.
        /// </summary>
        public void CloseWatcherFromTable(string tableId)
        {
            try
            {
                var item = WatcherItems.FirstOrDefault(w => w.Tournamentid + "-" + w.tableid == tableId);
                if (item != null)
                    RemoveWatcherTourney(item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel-CloseWatcherFromTable " + ex.Message);
            }
        }

        /// <summary>
        /// Takes a card off the Watcher tab and asks the page to show the tabs again.
        /// </summary>
        public void RemoveWatcherTourney(ActiveTableTabModel item)
        {
            try
            {
                WatcherItems.Remove(item);
                UpdateActiveTableLobby?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel-RemoveWatcherTourney " + ex.Message);
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
