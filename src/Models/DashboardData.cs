/*
 * Plain holder for the cashier dashboard figures: money, credit and points are doubles, hands
 * played is a count, and Agent and IP are text.
 */
namespace MisaZa.Models
{
    /// <summary>
    /// The figures of the cashier's dashboard.
    /// </summary>
    public class DashboardData
    {
        public double Cash { get; set; }
        public string Agent { get; set; }
        public double VIPPoints { get; set; }
        public int HandsPlayed { get; set; }
        public string IP { get; set; }
        public double AvailCredit { get; set; }
        public double CreditAtTable { get; set; }
        public double TotalCredit { get; set; }
    }
}
