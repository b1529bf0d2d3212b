using System;

namespace MisaZa.Models
{
    /// <summary>
    /// A cash-out the server has not paid yet.
    /// </summary>
    public class PendingWithdrawTrans
    {
        public string REFERENCE { get; set; }
        public double Amount { get; set; }
        public DateTime DATE { get; set; }
        public string WalletID { get; set; }
    }
}
