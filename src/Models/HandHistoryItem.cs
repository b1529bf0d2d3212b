namespace MisaZa.Models
{
    /// <summary>
    /// One row of the table's hand history list: the hand, the player's own cards (card images) and the board (card codes).
    /// </summary>
    public class HandHistoryItem
    {
        public int HandNumber { get; set; }
        public string PlayerName { get; set; }
        public string MyCard1 { get; set; }
        public string MyCard2 { get; set; }
        public string MyCard3 { get; set; }
        public string MyCard4 { get; set; }
        public string MyCard5 { get; set; }
        public string MyCard6 { get; set; }
        public string MyCard7 { get; set; }
        public string OpenCard1 { get; set; }
        public string OpenCard2 { get; set; }
        public string OpenCard3 { get; set; }
        public string OpenCard4 { get; set; }
        public string OpenCard5 { get; set; }
    }
}
