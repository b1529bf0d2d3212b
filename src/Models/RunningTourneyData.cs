/*
 * Row model for a running tournament that a list can bind to. Only IsTourneyChecked and
 * TournamentCheckBoxImage raise PropertyChanged, so changing the id, name or game type after
 * binding does not refresh the view.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MisaZa.Models
{
    /// <summary>
    /// A running tournament the player is in, offered by the "Tournaments" popup to open its table.
    /// </summary>
    public class RunningTourneyData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string TournamentId { get; set; }
        public string TournamentName { get; set; }
        public string TournamentGameType { get; set; }

        private bool _IsTourneyChecked;
        public bool IsTourneyChecked { get => _IsTourneyChecked; set { _IsTourneyChecked = value; OnPropertyChanged(); } }

        /// <summary>
        /// The image starts as the unticked one, and setting IsTourneyChecked does not change it;
        /// each of the two must be set on its own.
        /// </summary>
        private string _TournamentCheckBoxImage = "Tourney_TickOff";
        public string TournamentCheckBoxImage { get => _TournamentCheckBoxImage; set { _TournamentCheckBoxImage = value; OnPropertyChanged(); } }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills in the calling property's name, so each setter reports
            // itself.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
