/*
 * Asks whether to close the payment gateway. Yes removes the popup and then raises PopupClose; No
 * and the close button only remove it. Every path removes it through ClosePopup, which acts only
 * while IsPageOpen is true and the page is still on the popup stack, so repeated taps cannot
 * remove it twice. Nothing in this class sets IsPageOpen to true, so ClosePopup removes nothing
 * until a caller sets it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MisaZa.Views.CocossharpGameTable.POPUPPAGES;

namespace MisaZa.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClosePaymentGatewayPopup
    {
        public event PopupCloseDelegate PopupClose;
        public bool IsPageOpen;

        public ClosePaymentGatewayPopup()
        {
            InitializeComponent();
        }

        async void OnBtnYes(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                await ClosePopup();
                // This runs after removal finishes, and also when removal failed, because
                // ClosePopup logs its own exceptions and does not rethrow them.
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ClosePaymentGatewayPopup OnBtnYes " + ex.Message.ToString());
            }
        }

        async void OnBtnNo(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                await ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ClosePaymentGatewayPopup OnBtnNo " + ex.Message.ToString());
            }
        }

        async void OnBtnClosePopup(object sender, EventArgs args)
        {
            await ClosePopup();
        }

        public async Task ClosePopup()
        {
            try
            {
                if (IsPageOpen && PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    await PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ClosePaymentGatewayPopup-ClosePopup " + ex.Message.ToString());
            }
        }

        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing the flag here makes any later ClosePopup call skip removal, and nulling
            // Content drops the page's visual tree.
            this.IsPageOpen = false;
            this.Content = null;
        }
    }
}
