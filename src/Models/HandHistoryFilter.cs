namespace MisaZa.Models
{
    /// <summary>
    /// The request for one hand's details.
    /// </summary>
    public class HandHistoryFilter
    {
        public int HandId { get; set; }
        public int GameId { get; set; }
        public int TournamentId { get; set; }
    }
}
