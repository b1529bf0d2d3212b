namespace MisaZa.Models
{
    /// <summary>
    /// A player of a tournament (a row of the tournament details).
    /// </summary>
    public class TourneyPlayerData
    {
        public string Players { get; set; }
        public string Chips { get; set; }
        public int Sr { get; set; }
        public string ShowTableId { get; set; }
        public string ProfileImageURL { get; set; }
        public string TicketPayout { get; set; }
        public bool IsBounty { get; set; }
        public string Bounty { get; set; }
    }
}
