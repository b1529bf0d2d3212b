/*
 * Recharge popup: a TitledPopup that only sets its title.
 */
using MisaZa.Views.CommanPages;

namespace MisaZa.Views.MoneyContoller
{
    public class Recharge : TitledPopup
    {
        public Recharge() : base("Recharge") { }
    }
}
