using System.Collections.Generic;

namespace MisaZa.Models
{
    /// <summary>
    /// The player's saved bank accounts.
    /// </summary>
    public class BankDetailList
    {
        public List<BankDetail> objdetails { get; set; } = new List<BankDetail>();
    }
}
