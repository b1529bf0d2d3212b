/*
 * Popup page that shows either the deposit-note grid or the withdraw-note grid, chosen by the
 * constructor's string, and closes itself through a button handler.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashierDepositNotePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        
        public CashierDepositNotePopup(string CallFrom)
        {
            InitializeComponent();

            // Any other CallFrom value leaves both grids as InitializeComponent set them.
            if (CallFrom == "CallFromDepositeNote")
            { 
                NoteGrid.IsVisible = true;
                WithdrawNoteGrid.IsVisible = false;
            }
            else if (CallFrom == "CallFromWithdrawNote")
            { 
                WithdrawNoteGrid.IsVisible = true;
                NoteGrid.IsVisible = false;
            }
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when a popup is on the stack.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Returning false reports the back press as unhandled, so default back navigation goes
        /// ahead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
