namespace MisaZa.Models
{
    /// <summary>
    /// The conditions a cash-out needs the player to accept before it is forced.
    /// </summary>
    public class WithdrawConditionsData
    {
        public string Message { get; set; }
        public double Amount { get; set; }
        public double Fee { get; set; }
        public double NetAmount { get; set; }
    }
}
