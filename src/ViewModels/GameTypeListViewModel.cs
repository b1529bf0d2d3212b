using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MisaZa.ViewModels
{
    /// <summary>
    /// The game type drop-down: its game types and whether it shows.
    /// </summary>
    public class GameTypeListViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<GameDetails> GameTypes { get; } = new ObservableCollection<GameDetails>();

        bool _IsGameTypeListVisible;
        public bool IsGameTypeListVisible
        {
            get => _IsGameTypeListVisible;
            set { _IsGameTypeListVisible = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Tells the bindings that a property changed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
