/*
 * Pairs two settable strings, a key and a value, for display.
 */
using System;

namespace MisaZa.Views.Cashier
{
    public class WithdrawData
    {
        public String DisplayKey { get; set; }
        public String DisplayValue { get; set; }
    }
}
