namespace MisaZa.Models
{
    /// <summary>
    /// The request for a player's hands (by table, or by dates, game and result).
    /// </summary>
    public class HandListFilter
    {
        public string UserId { get; set; }
        public string TableId { get; set; }
        public int TournamentId { get; set; }
        public int GameId { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string Result { get; set; }
    }
}
