/*
 * Loads tournament data from the web API into bindable properties: the lobby list filtered by game
 * type, one tournament's details with its tables and players, and a player's registration figures.
 * Every request posts the signed-in user's email through WebServiceCall. GetTournamentDetails uses
 * the TourID given at construction, while GetTournamentRegStatus takes its id as an argument.
 * RefreshCommand reruns the lobby load with GameTypeFilter. The lobby and detail loads log their
 * errors and keep earlier values, while the registration read lets parse errors reach its caller.
 */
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

namespace MisaZa.ViewModels.Tournament
{
    /// <summary>
    /// The tournament lobby, one tournament's details, its registration and its bounty.
    /// </summary>
    public class TournamentViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The int id is widened into the long TourID, and the refresh command is created once
        /// here.
        /// </summary>
        public TournamentViewModel(int tourId)
        {
            TourID = tourId;
            RefreshCommand = new Command(async () =>
            {
                // Reloads with the stored filter and then clears IsRefreshing, even after a failed
                // load, because GetTournaments catches its own errors.
                await GetTournaments(GameTypeFilter);
                IsRefreshing = false;
            });
        }

        public long TourID { get; set; }
        /// <summary>
        /// An empty value means no filter; any other value must exactly equal a tournament's
        /// GameType.
        /// </summary>
        public string GameTypeFilter { get; set; } = "";
        public ICommand RefreshCommand { get; }

        private bool _IsBusy;
        public bool IsBusy { get => _IsBusy; set { _IsBusy = value; OnPropertyChanged(); } }

        private bool _IsRefreshing;
        public bool IsRefreshing { get => _IsRefreshing; set { _IsRefreshing = value; OnPropertyChanged(); } }

        private bool _IsVisibleGestureAnimation;
        public bool IsVisibleGestureAnimation { get => _IsVisibleGestureAnimation; set { _IsVisibleGestureAnimation = value; OnPropertyChanged(); } }

        /// <summary>
        /// Starts empty so that bindings have a collection before the first load.
        /// </summary>
        private ObservableCollection<TourneyListData> _Items = new ObservableCollection<TourneyListData>();
        public ObservableCollection<TourneyListData> Items { get => _Items; set { _Items = value; OnPropertyChanged(); } }

        private TourneyListData _Tourney;
        public TourneyListData Tourney { get => _Tourney; set { _Tourney = value; OnPropertyChanged(); } }

        private List<TourneyTableData> _TableItems = new List<TourneyTableData>();
        public List<TourneyTableData> TableItems { get => _TableItems; set { _TableItems = value; OnPropertyChanged(); } }

        private List<TourneyPlayerData> _PlayerItems = new List<TourneyPlayerData>();
        public List<TourneyPlayerData> PlayerItems { get => _PlayerItems; set { _PlayerItems = value; OnPropertyChanged(); } }

        private string _BountyType;
        public string BountyType { get => _BountyType; set { _BountyType = value; OnPropertyChanged(); } }
        private string _BountyFees;
        public string BountyFees { get => _BountyFees; set { _BountyFees = value; OnPropertyChanged(); } }
        private string _BountyPool;
        public string BountyPool { get => _BountyPool; set { _BountyPool = value; OnPropertyChanged(); } }
        private string _BountyDesc;
        public string BountyDesc { get => _BountyDesc; set { _BountyDesc = value; OnPropertyChanged(); } }
        private string _BountyPlayer;
        public string BountyPlayer { get => _BountyPlayer; set { _BountyPlayer = value; OnPropertyChanged(); } }

        private string _BuyIn;
        public string BuyIn { get => _BuyIn; set { _BuyIn = value; OnPropertyChanged(); } }
        private string _TourneyChips;
        public string TourneyChips { get => _TourneyChips; set { _TourneyChips = value; OnPropertyChanged(); } }
        private string _VipPoints;
        public string VipPoints { get => _VipPoints; set { _VipPoints = value; OnPropertyChanged(); } }
        private string _TicketName = "";
        public string TicketName { get => _TicketName; set { _TicketName = value; OnPropertyChanged(); } }
        private string _RegisterTicketNote = "";
        public string RegisterTicketNote { get => _RegisterTicketNote; set { _RegisterTicketNote = value; OnPropertyChanged(); } }
        /// <summary>
        /// Filled by GetTournamentRegStatus, which never leaves it null.
        /// </summary>
        public List<string> Tickets { get; set; } = new List<string>();

        /// <summary>
        /// Reads the tournament lobby, keeping those of the game type given ("" for all).
        /// </summary>
        public async Task GetTournaments(string gameType = "")
        {
            try
            {
                // A failed request gives "", which deserializes to null and falls back to an empty
                // list, so the lobby is cleared.
                string reply = await WebServiceCall.GetDataFromAPI("GetTournaments", new { Email = App.objMainUserViewModel.UserEmail });
                var list = JsonConvert.DeserializeObject<List<TourneyListData>>(reply) ?? new List<TourneyListData>();
                // Replaces the whole collection, which raises PropertyChanged for Items. For
                // example, "OMAHA" keeps only the rows whose GameType is "OMAHA", while "" keeps
                // them all.
                Items = new ObservableCollection<TourneyListData>(list.Where(t => gameType == "" || t.GameType == gameType));
            }
            catch (Exception ex)
            {
                // After an error, Items keeps its previous contents.
                ModCommon.TraceLog("Error TournamentViewModel-GetTournaments " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the tables and the players of the tournament TourID.
        /// </summary>
        public async Task GetTournamentDetails()
        {
            try
            {
                string reply = await WebServiceCall.GetDataFromAPI("GetTournamentDetails", new { Email = App.objMainUserViewModel.UserEmail, TourID = TourID.ToString() });
                // An empty or malformed reply makes Parse throw, and then nothing is assigned.
                var answer = JObject.Parse(reply);
                // The three parts are assigned in order. A missing key makes the indexer return
                // null and the ToObject call throw, so a reply with Tourney and Tables but no
                // Players updates the first two and leaves PlayerItems as it was.
                Tourney = answer["Tourney"].ToObject<TourneyListData>();
                TableItems = answer["Tables"].ToObject<List<TourneyTableData>>();
                PlayerItems = answer["Players"].ToObject<List<TourneyPlayerData>>();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentViewModel-GetTournamentDetails " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the player's registration in a tournament, its fees, the player's tickets for it and its bounty.
        /// </summary>
        public async Task<TourRegData> GetTournamentRegStatus(long tourId)
        {
            // This method has no catch. A failed request gives "", which deserializes to null and
            // is replaced by an empty TourRegData, while malformed JSON throws to the caller.
            string reply = await WebServiceCall.GetDataFromAPI("GetTournamentRegStatus", new { Email = App.objMainUserViewModel.UserEmail, TourID = tourId.ToString() });
            var data = JsonConvert.DeserializeObject<TourRegData>(reply) ?? new TourRegData();
            // Copies the figures into bound properties and then returns the same data object.
            BuyIn = data.BuyIn;
            TourneyChips = data.TourneyChips;
            VipPoints = data.VipPoints;
            // Null tickets become an empty list, so Count below always has a list to read.
            Tickets = data.Tickets ?? new List<string>();
            // For example, two tickets give "You have 2 ticket(s) for this tournament." and none
            // give "". TicketName is not set here.
            RegisterTicketNote = Tickets.Count > 0 ? "You have " + Tickets.Count + " ticket(s) for this tournament." : "";
            return data;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
