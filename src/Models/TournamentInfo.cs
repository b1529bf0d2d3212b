namespace MisaZa.Models
{
    /// <summary>
    /// A tournament table the player watches (the payload of "AddTourneyWatcherTables").
    /// </summary>
    public class TournamentInfo
    {
        public string TournamentId { get; set; }
        public string TableId { get; set; }
        public string TournamentName { get; set; }
        public string GameType { get; set; }
        public int LevelTime { get; set; }
        public string StartTime { get; set; }
    }
}
