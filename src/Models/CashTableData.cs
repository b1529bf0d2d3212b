/*
 * Plain holder for one cash-table lobby row, with no logic of its own. Blinds, the buy-in range
 * and the total players are kept as strings, and the seat counts are ints.
 */
namespace MisaZa.Models
{
    /// <summary>
    /// A row of the cash game lobby, as the server lists it.
    /// </summary>
    public class CashTableData
    {
        public string TableID { get; set; }
        public string TableName { get; set; }
        public int GameID { get; set; }
        public string GameType { get; set; }
        public string ColorCode { get; set; }
        /// <summary>
        /// Blinds and MinMax arrive as text, so no arithmetic is done on them here.
        /// </summary>
        public string Blinds { get; set; }
        public string MinMax { get; set; }
        public int Maxplayers { get; set; }
        public int AvlPlayers { get; set; }
        public string TotalPlayers { get; set; }
        public int WaitingPlrs { get; set; }
        public bool IsPassword { get; set; }
        public string Password { get; set; }
        public bool IsBadBeatJackpot { get; set; }
        public bool IsAnonymous { get; set; }
        public bool IsRITTable { get; set; }
        public bool IsFast { get; set; }
        public bool IsTourbo { get; set; }
    }
}
