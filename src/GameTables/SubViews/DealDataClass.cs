namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>One row of the ICM payout table.</summary>
    public class DealDataClass
    {
        public string PlayerSrNo { get; set; }
        public string PlayerName { get; set; }
        public string PlayerPayout { get; set; }
        public string PlayerColor { get; set; }
    }
}
