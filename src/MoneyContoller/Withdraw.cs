/*
 * Withdraw popup: a TitledPopup that only sets its title.
 */
using MisaZa.Views.CommanPages;

namespace MisaZa.Views.MoneyContoller
{
    public class Withdraw : TitledPopup
    {
        public Withdraw() : base("Withdraw") { }
    }
}
