namespace MisaZa.Models
{
    /// <summary>
    /// The server's answer to a cashier request: its status, a message for the player and, for a cash-out that
    /// needs the player's consent, the conditions.
    /// </summary>
    public class CashierReply
    {
        public string STATUS { get; set; }
        public string Message { get; set; }
        public string REFERENCE { get; set; }
        public WithdrawConditionsData Conditions { get; set; }
    }
}
