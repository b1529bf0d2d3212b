/*
 * Holds the bindable state of the game table page: table id and name, the player's seat, blinds
 * and stake type, tournament flag and name, sponsor logo and link, the deal card image and ten
 * emoji image slots. Every setter stores the value and raises PropertyChanged unconditionally, so
 * writing an unchanged value still refreshes the bindings. Beyond that there is no logic: strings
 * start empty, numbers at zero, flags false, and the deal card image at "carddeal".
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MisaZa.ViewModels.GameTables
{
    /// <summary>
    /// The state of the table shown on the game table page: the table, the player's seat, the stakes and the images.
    /// </summary>
    public class GameTablesViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a binding subscribes, which is why OnPropertyChanged raises it with a
        /// null-conditional call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private string _TableId = "";
        public string TableId { get => _TableId; set { _TableId = value; OnPropertyChanged(); } }

        private string _TableName = "";
        public string TableName { get => _TableName; set { _TableName = value; OnPropertyChanged(); } }

        private int _MySeatNo = 0;
        public int MySeatNo { get => _MySeatNo; set { _MySeatNo = value; OnPropertyChanged(); } }

        private bool _IsPlayerChipsVisible = false;
        public bool IsPlayerChipsVisible { get => _IsPlayerChipsVisible; set { _IsPlayerChipsVisible = value; OnPropertyChanged(); } }

        /// <summary>
        /// Both blinds are doubles starting at zero, so fractional stakes can be held; nothing here
        /// checks that the big blind is above the small one.
        /// </summary>
        private double _SmallBlind = 0;
        public double SmallBlind { get => _SmallBlind; set { _SmallBlind = value; OnPropertyChanged(); } }

        private double _BigBlind = 0;
        public double BigBlind { get => _BigBlind; set { _BigBlind = value; OnPropertyChanged(); } }

        private string _StakeType = "";
        public string StakeType { get => _StakeType; set { _StakeType = value; OnPropertyChanged(); } }

        private bool _IsTourney = false;
        public bool IsTourney { get => _IsTourney; set { _IsTourney = value; OnPropertyChanged(); } }

        private string _TourneyName = "";
        public string TourneyName { get => _TourneyName; set { _TourneyName = value; OnPropertyChanged(); } }

        private string _SponserLogo = "";
        public string SponserLogo { get => _SponserLogo; set { _SponserLogo = value; OnPropertyChanged(); } }

        private string _SponserURL = "";
        public string SponserURL { get => _SponserURL; set { _SponserURL = value; OnPropertyChanged(); } }

        /// <summary>
        /// Unlike the other strings, the deal card image starts with a name, "carddeal", so a bound
        /// image has a source before anything is assigned.
        /// </summary>
        private string _TableDealCard = "carddeal";
        public string TableDealCard { get => _TableDealCard; set { _TableDealCard = value; OnPropertyChanged(); } }

        /// <summary>
        /// Ten separate emoji image slots follow, each starting empty and notifying under its own
        /// name; another slot needs another field and property like these.
        /// </summary>
        private string _EmojiMoverSrc1 = "";
        public string EmojiMoverSrc1 { get => _EmojiMoverSrc1; set { _EmojiMoverSrc1 = value; OnPropertyChanged(); } }

        private string _EmojiMoverSrc2 = "";
        public string EmojiMoverSrc2 { get => _EmojiMoverSrc2; set { _EmojiMoverSrc2 = value; OnPropertyChanged(); } }

        private string _EmojiMoverSrc3 = "";
        public string EmojiMoverSrc3 { get => _EmojiMoverSrc3; set { _EmojiMoverSrc3 = value; OnPropertyChanged(); } }

        private string _EmojiMoverSrc4 = "";
        public string EmojiMoverSrc4 { get => _EmojiMoverSrc4; set { _EmojiMoverSrc4 = value; OnPropertyChanged(); } }

        private string _EmojiMoverSrc5 = "";
        public string EmojiMoverSrc5 { get => _EmojiMoverSrc5; set { _EmojiMoverSrc5 = value; OnPropertyChanged(); } }

        private string _EmojiMoverSrc6 = "";
        public string EmojiMoverSrc6 { get => _EmojiMoverSrc6; set { _EmojiMoverSrc6 = value; OnPropertyChanged(); } }

        private string _EmojiMoverSrc7 = "";
        public string EmojiMoverSrc7 { get => _EmojiMoverSrc7; set { _EmojiMoverSrc7 = value; OnPropertyChanged(); } }

        private string _EmojiMoverSrc8 = "";
        public string EmojiMoverSrc8 { get => _EmojiMoverSrc8; set { _EmojiMoverSrc8 = value; OnPropertyChanged(); } }

        private string _EmojiMoverSrc9 = "";
        public string EmojiMoverSrc9 { get => _EmojiMoverSrc9; set { _EmojiMoverSrc9 = value; OnPropertyChanged(); } }

        private string _EmojiMoverSrc10 = "";
        public string EmojiMoverSrc10 { get => _EmojiMoverSrc10; set { _EmojiMoverSrc10 = value; OnPropertyChanged(); } }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters call this with no
        /// argument and a renamed property notifies under its new name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
