using System;

namespace MisaZa.Models
{
    /// <summary>
    /// One row of the player's transaction history.
    /// </summary>
    public class TransferHistoryList
    {
        public DateTime DATE { get; set; }
        public double Amount { get; set; }
        public string TYPE { get; set; }
        public string REFERENCE { get; set; }
    }
}
