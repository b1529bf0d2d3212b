namespace MisaZa.Models
{
    /// <summary>
    /// A player's career figures shown on the table's profile popups.
    /// </summary>
    public class ProfileDataOnTable
    {
        public string UserId { get; set; }
        public double VPIP { get; set; }
        public int TotalHands { get; set; }
        public int TotalGames { get; set; }
        public int HandsWon { get; set; }
        public int HandsLost { get; set; }
    }
}
