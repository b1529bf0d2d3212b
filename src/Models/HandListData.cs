namespace MisaZa.Models
{
    /// <summary>
    /// One hand of a player's list.
    /// </summary>
    public class HandListData
    {
        public int HandId { get; set; }
        public string PlayerName { get; set; }
        public bool IsWon { get; set; }
        public string MyCards { get; set; }
        public string BoardCards { get; set; }
        public double TotalPot { get; set; }
    }
}
