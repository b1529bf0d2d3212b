/*
 * Handles the cashier page's events: binding on first appearance, tab switching, the dashboard,
 * history and gateway notes, and the popups the page opens. Every appearance reloads the cashier
 * info through the page's single CashierViewModel, whose ShowWithdrawConfirm event the page
 * handles. Each tab tap records the tab name in BindEmailFromTab before SetTabs switches the view,
 * and the deposit and withdraw tabs then load their own data. The back key never leaves the page
 * directly; it asks through a ClosePaymentGatewayPopup whose close event runs PopupCloseCommand.
 * Errors in each handler are logged and swallowed.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Cashier;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MisaZa.Views.Cashier
{
    public partial class CashierHomePage : ContentPage
    {
        /// <summary>
        /// Shared by the binding, the dashboard, history, notes and withdrawal calls; replacing it
        /// would detach the ShowWithdrawConfirm handler, which OnAppearing adds only once.
        /// </summary>
        CashierViewModel vm = new CashierViewModel();
        List<TransferHistoryList> _TransHistoryListForDeposit;
        BankDetailList _BankDetailList = new BankDetailList();
        /// <summary>
        /// Holds the name of the tab last chosen: DEPOSIT, WITHDRAW, ADDBANK, HISTORY, DASHBOARD or
        /// EMAIL. It starts as DEPOSIT.
        /// </summary>
        string BindEmailFromTab = "DEPOSIT";
        CancelWithdrawRequest ObjCancelWithdrawRequest;
        WithdrawConfirmPopup ObjWithdrawConfirmPopup;
        ClosePaymentGatewayPopup ObjClosePaymentGatewayPopup;
        UploadKYCDocument ObjUploadKYCDocument;
        bool IsViewModelBound;

        /// <summary>A third of the 2 MB a document may weigh (GetFileSize refuses more than three times this).</summary>
        const double MaxLength = 2 * 1024 * 1024 / 3.0;

        /// <summary>
        /// Binds the page to its view model and loads the player's wallets and withdrawal state.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // OnAppearing runs each time the page shows again, for example after a pushed page
                // pops. The flag makes the binding, the handler and the template get set up just
                // once; without it, each return would add another ShowWithdrawConfirm handler and
                // open the confirm popup more than once.
                if (!IsViewModelBound)
                {
                    IsViewModelBound = true;
                    BindingContext = vm;
                    vm.ShowWithdrawConfirm += OnShowWithdrawConfirmPopup;
                    HistoryListCollectionView.ItemTemplate = new DataTemplate(() => new HistoryRowTemplate().LoadDataTemplate());
                }
                // Runs on every appearance, so the wallets and withdrawal state reflect changes
                // made while the page was hidden.
                await vm.GetCashierInfo();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-OnAppearing " + ex.Message);
            }
        }

        /// <summary>
        /// The back key asks whether to close the payment gateway (the cashier).
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // A second back press while the question is showing does nothing more, so the
                // popup is not stacked twice.
                if (ObjClosePaymentGatewayPopup != null && ObjClosePaymentGatewayPopup.IsPageOpen)
                    return true;
                ObjClosePaymentGatewayPopup = new ClosePaymentGatewayPopup();
                ObjClosePaymentGatewayPopup.IsPageOpen = true;
                ObjClosePaymentGatewayPopup.PopupClose += async () => await PopupCloseCommand();
                // Not awaited, because OnBackButtonPressed must return its answer synchronously.
                PopupNavigation.Instance.PushAsync(ObjClosePaymentGatewayPopup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-OnBackButtonPressed " + ex.Message);
            }
            // Returning true, even after an error, tells the platform the back press was handled,
            // so the page is never popped here.
            return true;
        }

        void DepositTapped(object sender, EventArgs e)
        {
            BindEmailFromTab = "DEPOSIT";
            SetTabs("DEPOSIT");
            // Fire-and-forget: the notes fill in once the server answers.
            GetPaymentgatewayNotes();
        }

        async void WithdrawTapped(object sender, EventArgs e)
        {
            BindEmailFromTab = "WITHDRAW";
            SetTabs("WITHDRAW");
            // Runs after SetTabs, so the withdraw tab is already showing when any pending request
            // is handled.
            await CheckPendingWithdrawRequests();
        }

        void AddBankTapped(object sender, EventArgs e)
        {
            BindEmailFromTab = "ADDBANK";
            SetTabs("ADDBANK");
        }

        void BankHistryTapped(object sender, EventArgs e)
        {
            BindEmailFromTab = "HISTORY";
            SetTabs("HISTORY");
        }

        void ProfileImageTapped(object sender, EventArgs e)
        {
            BindEmailFromTab = "DASHBOARD";
            SetTabs("DASHBOARD");
        }

        void EmailTabTapped(object sender, EventArgs e)
        {
            BindEmailFromTab = "EMAIL";
            SetTabs("EMAIL");
        }

        /// <summary>
        /// Fills the dashboard's figures from the server.
        /// </summary>
        async void BindDashBoardData()
        {
            try
            {
                var data = await vm.GetDashboard();
                // With no dashboard data, the labels keep what they last showed.
                if (data == null)
                    return;
                PlayerAvatar.Source = App.objMainUserViewModel.ProfileImageSource;
                // Amounts use invariant "0.00", so 12.5 shows as "Cash: 12.50" in any locale.
                lblCash.Text = "Cash: " + data.Cash.ToString("0.00", CultureInfo.InvariantCulture);
                lblAgent.Text = "Agent: " + data.Agent;
                lblVIPPoints.Text = "VIP points: " + data.VIPPoints.ToString(CultureInfo.InvariantCulture);
                lblHandsPlayed.Text = "Hands played: " + data.HandsPlayed;
                lblYourIP.Text = "Your IP: " + data.IP;
                lblAvailCredit.Text = "Available: " + data.AvailCredit.ToString("0.00", CultureInfo.InvariantCulture);
                lblCreditATable.Text = "At tables: " + data.CreditAtTable.ToString("0.00", CultureInfo.InvariantCulture);
                lblTotalCredit.Text = "Total: " + data.TotalCredit.ToString("0.00", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BindDashBoardData " + ex.Message);
            }
        }

        /// <summary>
        /// Fills the dashboard's list with the player's transactions.
        /// </summary>
        async void GetHistory()
        {
            try
            {
                HistoryList.ItemsSource = await vm.ShowTransactionHistory();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-GetHistory " + ex.Message);
            }
        }

        /// <summary>
        /// Shows the payment gateway's notes on the deposit tab.
        /// </summary>
        async void GetPaymentgatewayNotes()
        {
            try
            {
                var notes = await vm.GetPaymentGatewayNotes();
                // Only the first two notes are shown, and a missing one clears its label; for
                // example, a single note leaves lblNoteMessage1 empty.
                lblNoteMessage.Text = notes.Count > 0 ? notes[0] : "";
                lblNoteMessage1.Text = notes.Count > 1 ? notes[1] : "";
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-GetPaymentgatewayNotes " + ex.Message);
            }
        }

        /// <summary>
        /// Drops what the player chose in the cashier and stops the gas price polling.
        /// </summary>
        void CancelSelectedBet()
        {
            try
            {
                vm.ISGetContinousGasPrise = false;
                // Clearing the chosen bank before resetting the controls leaves the withdraw form
                // with nothing selected.
                vm.SelectedBank = null;
                ResetWithdrawControls();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-CancelSelectedBet " + ex.Message);
            }
        }

        async void OnDepositNoteTapped(object sender, EventArgs e)
        {
            await OpenPopup(new CashierDepositNotePopup("CallFromDepositeNote"));
        }

        async void OnWithdrawNoteTapped(object sender, EventArgs e)
        {
            await OpenPopup(new CashierDepositNotePopup("CallFromWithdrawNote"));
        }

        void OnReloadChipsTapped(object sender, EventArgs e)
        {
            ReloadChips();
        }

        async void OnKYCTapped(object sender, EventArgs e)
        {
            // Kept in a field, so the page holds a reference to the latest KYC popup it opened.
            ObjUploadKYCDocument = new UploadKYCDocument();
            await OpenPopup(ObjUploadKYCDocument);
        }

        /// <summary>
        /// Opens a popup above the cashier.
        /// </summary>
        async Task OpenPopup(Rg.Plugins.Popup.Pages.PopupPage popup)
        {
            try
            {
                // Push failures are logged, not rethrown, so the callers' awaits complete either
                // way.
                await PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-OpenPopup " + ex.Message);
            }
        }
    }
}
