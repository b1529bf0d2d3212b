namespace MisaZa.Models
{
    /// <summary>
    /// The player's cashier state on the server: the wallets and whether withdrawals are secured.
    /// </summary>
    public class CashierInfo
    {
        public string UserWalletID { get; set; }
        public string AdminWalletID { get; set; }
        public bool SecureWithdrawals { get; set; }
        public string AccountType { get; set; }
    }
}
