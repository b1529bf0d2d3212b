namespace MisaZa.Models
{
    /// <summary>
    /// The server's answer to a player-to-player transfer: "Successfull" or the reason it was refused.
    /// </summary>
    public class BankTransaction
    {
        public string STATUS { get; set; }
        public string REFERENCE { get; set; }
    }
}
