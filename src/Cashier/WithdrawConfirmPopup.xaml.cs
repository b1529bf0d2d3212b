/*
 * Shows a withdrawal's conditions, amount, fee and net amount, and leaves the outcome to its
 * opener. Confirm raises PopupConfirm, while cancel or the close icon raises PopupClose, and the
 * tap awaits the handler. The popup never removes itself, so the handlers must close it.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using System;
using System.Globalization;
using System.Threading.Tasks;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WithdrawConfirmPopup : PopupPage
    {
        /// <summary>
        /// Returning Task lets the buttons await the handler and log its exceptions; with several
        /// handlers, only the last one's task is awaited.
        /// </summary>
        public delegate Task WithdrawPopupDelegate();
        public event WithdrawPopupDelegate PopupConfirm;
        public event WithdrawPopupDelegate PopupClose;
        public bool IsPageOpen;

        /// <summary>
        /// Shows the conditions of a cash-out for the player to accept or refuse.
        /// </summary>
        public WithdrawConfirmPopup(WithdrawConditionsData ConfirmData)
        {
            InitializeComponent();
            lblConditions.Text = ConfirmData.Message;
            // Invariant "0.00" formatting shows 250 as "Amount: 250.00".
            lblAmount.Text = "Amount: " + ConfirmData.Amount.ToString("0.00", CultureInfo.InvariantCulture);
            lblFee.Text = "Fee: " + ConfirmData.Fee.ToString("0.00", CultureInfo.InvariantCulture);
            lblNetAmount.Text = "You receive: " + ConfirmData.NetAmount.ToString("0.00", CultureInfo.InvariantCulture);
        }

        async void OnBtnConfirm(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // With no subscriber, the tap does nothing.
                if (PopupConfirm != null)
                    await PopupConfirm();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WithdrawConfirmPopup-OnBtnConfirm " + ex.Message);
            }
        }

        async void OnBtnCancel(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                if (PopupClose != null)
                    await PopupClose();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WithdrawConfirmPopup-OnBtnCancel " + ex.Message);
            }
        }

        void OnBtnClosePopup(object sender, EventArgs e)
        {
            // The null arguments are harmless, since OnBtnCancel reads neither.
            OnBtnCancel(null, null);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Cleared on any close, so the opener can tell the popup is gone.
            IsPageOpen = false;
        }
    }
}
