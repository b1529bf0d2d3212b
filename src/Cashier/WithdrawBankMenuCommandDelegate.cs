using System.Collections.Generic;

namespace MisaZa.Views.Cashier
{
    /// <summary>Raised with the chosen bank: name, id and, when the server has them, holder and number.</summary>
    public delegate void WithdrawBankMenuCommandDelegate(List<string> objBankDetails);
}
