/*
 * Holds the table values that the info popup's rows bind to. Each value sits in a backing field
 * whose setter raises OnPropertyChanged with the property's name, so bound rows update.
 */
namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>
    /// The table's values that the rows bind to; the table sets them before pushing the popup.
    /// </summary>
    public partial class GameTableInfoPopup
    {
        string _tableid, _TableName, _ShowGameLimit, _ShowGameType;
        double _Min_Limit, _Max_Limit, _Rake, _RakeCap;

        /// <summary>
        /// Setters notify even when the value is unchanged, and the string fields stay null until
        /// set.
        /// </summary>
        public string tableid { get => _tableid; set { _tableid = value; OnPropertyChanged(); } }
        public string TableName { get => _TableName; set { _TableName = value; OnPropertyChanged(); } }
        /// <summary>
        /// Limits, rake and rake cap are doubles that stay 0 until assigned.
        /// </summary>
        public double Min_Limit { get => _Min_Limit; set { _Min_Limit = value; OnPropertyChanged(); } }
        public double Max_Limit { get => _Max_Limit; set { _Max_Limit = value; OnPropertyChanged(); } }
        public double Rake { get => _Rake; set { _Rake = value; OnPropertyChanged(); } }
        public double RakeCap { get => _RakeCap; set { _RakeCap = value; OnPropertyChanged(); } }
        public string ShowGameLimit { get => _ShowGameLimit; set { _ShowGameLimit = value; OnPropertyChanged(); } }
        public string ShowGameType { get => _ShowGameType; set { _ShowGameType = value; OnPropertyChanged(); } }
    }
}
