/*
 * Shows one pending withdrawal and cancels it through the popup's own cashier view model. The
 * constructor fills four labels from the request. The cancel button sends the request's reference
 * and shows the server's message; only when STATUS is "OK" does the popup close itself and then
 * raise RefreshWithdrawTab so the opener reloads. The opener sets IsPageOpen, and closing by any
 * route clears it.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Cashier;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Globalization;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelWithdrawRequest : PopupPage
    {
        public delegate void RefreshWithdrawTabDelegate();
        /// <summary>Raised once the request is cancelled, so the withdraw tab shows the new state.</summary>
        public event RefreshWithdrawTabDelegate RefreshWithdrawTab;
        /// <summary>
        /// Cleared in OnDisappearing, so it is true only between the opener setting it and the
        /// popup closing.
        /// </summary>
        public bool IsPageOpen;

        readonly PendingWithdrawTrans Request;
        readonly CashierViewModel vm = new CashierViewModel();

        /// <summary>
        /// Shows the player's pending cash-out with a button that cancels it.
        /// </summary>
        public CancelWithdrawRequest(PendingWithdrawTrans request)
        {
            InitializeComponent();
            Request = request;
            lblReference.Text = "Reference: " + request.REFERENCE;
            // Invariant culture keeps a dot separator in any locale, so 1500 shows as "1500.00".
            lblAmount.Text = "Amount: " + request.Amount.ToString("0.00", CultureInfo.InvariantCulture);
            lblDate.Text = "Date: " + request.DATE.ToString("dd MMM yyyy HH:mm", CultureInfo.InvariantCulture);
            lblWallet.Text = "Wallet: " + request.WalletID;
        }

        /// <summary>
        /// Cancels the request on the server; on success the popup closes and the withdraw tab is refreshed.
        /// </summary>
        async void OnBtnCancelRequest(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                var reply = await vm.CancelWithdrawRequest(Request.REFERENCE);
                // A null reply leaves the popup as it was, with no message shown.
                if (reply == null)
                    return;
                lblCancelMessage.Text = reply.Message;
                // Any other status keeps the popup open with the server's message shown, so the
                // player can retry or close it.
                if (reply.STATUS == "OK")
                {
                    CustomToast.ShortMessage(reply.Message);
                    // The popup is removed before the event fires, so the refresh runs with the
                    // cashier page back on top.
                    await PopupNavigation.Instance.RemovePageAsync(this);
                    RefreshWithdrawTab?.Invoke();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest-OnBtnCancelRequest " + ex.Message);
            }
        }

        async void OnBtnClosePopup(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.RemovePageAsync(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest-OnBtnClosePopup " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}
