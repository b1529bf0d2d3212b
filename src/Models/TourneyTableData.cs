namespace MisaZa.Models
{
    /// <summary>
    /// A table of a running tournament (a row of the tournament details).
    /// </summary>
    public class TourneyTableData
    {
        public string TableID { get; set; }
        public bool IsPlayerSeated { get; set; }
        public int Cnt { get; set; }
        public string TTChips { get; set; }
        public int CurrentLevel { get; set; }
    }
}
