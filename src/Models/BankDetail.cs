/*
 * Carries one bank account's details as plain settable strings with no checks, so any field may be
 * null or empty.
 */
namespace MisaZa.Models
{
    /// <summary>
    /// One saved bank account of the player.
    /// </summary>
    public class BankDetail
    {
        public string BankName { get; set; }
        public string AccountName { get; set; }
        /// <summary>
        /// Held as a string, so leading zeros are kept.
        /// </summary>
        public string AccountNo { get; set; }
        public string IFSC_Code { get; set; }
        public string Branch { get; set; }
        public string City { get; set; }
        public string AccountType { get; set; }
        public string Address { get; set; }
    }
}
