/*
 * A titled popup with the heading "AddBankInfo" and no text lines.
 */
using MisaZa.Views.CommanPages;

namespace MisaZa.Views.Cashier
{
    public class AddBankInfo : TitledPopup
    {
        public AddBankInfo() : base("AddBankInfo") { }
    }
}
