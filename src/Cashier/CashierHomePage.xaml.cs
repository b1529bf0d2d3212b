/*
 * Drives a cashier page that shows one panel at a time (deposit, withdraw, player-to-player
 * transfer, history, dashboard or change email), chosen by a header string that SetTabs matches.
 * Fetching prices, saving wallet addresses, sending cash-outs and transfers and loading history
 * are done by calls on vm, while the page flips vm flags such as IsEnablePage around those calls
 * and adjusts its own layout. Wallet, chip and email data come from App.objMainUserViewModel,
 * where the string "NOT FOUND" marks a player with no saved wallet. The withdraw panel keeps a
 * repeating gas price timer alive through ISGetContinousGasPrise and GasPriceTimerCount, and
 * SetTabs and OnDisappearing clear that flag. The pending-request and withdraw-confirmation popups
 * are pushed through PopupNavigation, and each one's IsPageOpen flag stops a second copy from
 * opening.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Cashier;
using MisaZa.Views.ActionButton;
using Plugin.Share;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using TouchEffect.Effect;
using Stormlion.ImageCropper;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Cashier
{
    public partial class CashierHomePage : ContentPage
    {
        /// <summary>How many gas price timers the WITHDRAW branch has started; only the last one keeps polling.</summary>
        int GasPriceTimerCount;

        /// <summary>
        /// Switches the visible panel by exact header match; a header that matches no branch (such
        /// as "KYCDocument" from OnCloseKYCPopup) does nothing but clear the gas polling flag.
        /// Being async void, callers cannot await it, so code after a call runs once the first
        /// await inside is reached.
        /// </summary>
        public async void SetTabs(string Header)
        {
            try
            {
                // Cleared on every tab change so a running gas timer returns false at its next
                // tick; only the WITHDRAW branch sets it back to true.
                vm.ISGetContinousGasPrise = false;
                if (Header == "DEPOSIT")
                {
                    vm.IsEnableWalletAddTbox = true;
                    vm.IsVisibleAdminWAddpnl = false;
                    vm.IsVisibleAmountpnl = false;
                    vm.IsVerifiedWallet = false;
                    vm.IsEnablePage = false;
                    vm.EthAmount = "0";
                    vm.USDTAmount = 0;
                    // Each visit resets the deposit form to its starting state: the address box is
                    // editable, the amount and admin panels are hidden, and both amounts are zero.
                    vm.AdminWalletID = App.objMainUserViewModel.AdminWalletID;

                    // A star height is a share relative to the grid's other star rows; 1 is the
                    // compact size, and OnConvertintoUSDTAmount enlarges it to 75 once a QR code
                    // is shown.
                    QrDepositHeight.Height = new GridLength(1, GridUnitType.Star);

                    // A saved wallet is shown read-only and marked verified, so OnProceedDeposit
                    // goes straight to the amount panel instead of saving an address.
                    if (App.objMainUserViewModel.UserWalletID != "NOT FOUND")
                    {
                        vm.UserWalletID = App.objMainUserViewModel.UserWalletID;                        
                        vm.IsEnableWalletAddTbox = false;
                        vm.IsVerifiedWallet = true;
                    }
                    // Every other panel is hidden before this one is revealed, so only one panel
                    // is visible at a time.
                    await HideAllTabs();
                    // The animation has a rate and length of 1 and only sets IsVisible, so the
                    // panel appears at once; each tab uses its own animation name so the names do
                    // not collide.
                    DepositMoney.Animate("SHOWTAB1", new Animation(v =>
                    {
                        DepositMoney.IsVisible = true;
                    }, 0.0, 1.0), 1, 1, Easing.Linear);
                    vm.TabTitle = "DEPOSIT";
                    // The page stays disabled until the Ethereum price has loaded, so the first
                    // conversion has a price to work with.
                    await vm.GetEthirumPrice();
                    vm.IsEnablePage = true;

                }
                else if (Header == "WITHDRAW")
                {
                    vm.IsEnabledWithdrawtextbox = true;
                    vm.ISGetContinousGasPrise = true;
                    // Awaited so the first gas price is present before the panel shows; the timer
                    // below handles refreshes.
                    await vm.GetGasValuePrice();
                    // Polls the gas price every 65 seconds for as long as the flag stays true and
                    // no later WITHDRAW has started a timer of its own. Returning false unregisters
                    // the timer. The first value is fetched and awaited just above, so the tab never
                    // waits 65 seconds for a price.
                    int gasPriceTimer = ++GasPriceTimerCount;
                    Device.StartTimer(TimeSpan.FromSeconds(65), () =>
                    {
                        // Example: the first WITHDRAW visit makes the count 1 and its timer keeps
                        // 1; a second visit makes it 2. At its next tick the first timer sees 1 !=
                        // 2, returns false and stops, so only one timer polls.
                        if (vm.ISGetContinousGasPrise && gasPriceTimer == GasPriceTimerCount)
                        {
                            // Not awaited, so the callback returns true at once and the fetch
                            // finishes in the background.
                            vm.GetGasValuePrice();
                            return true;
                        }
                        return false;
                    });

                    // Withdrawal is allowed only when the player has a saved wallet address;
                    // otherwise IsAllowWithdraw stays false.
                    vm.IsAllowWithdraw = false;
                    vm.IsEnablePage = false;
                    if (App.objMainUserViewModel.UserWalletID != "NOT FOUND")
                    {
                        vm.UserWalletID = App.objMainUserViewModel.UserWalletID;
                        vm.IsAllowWithdraw = true;
                    }
                    await HideAllTabs();
                    vm.IsShowWithdrawMsg = false;
                    vm.WithdrawMsg = "";
                    vm.TabTitle = "WITHDRAW";                   
                    // The credit shown for withdrawal is the player's chip count.
                    vm.AvailableCredit = App.objMainUserViewModel.PlayerChip;
                    WithdrawMoney.Animate("SHOWTAB2", new Animation(v =>
                    {
                        WithdrawMoney.IsVisible = true;
                    }, 0.0, 1.0), 1, 1, Easing.Linear);
                    vm.IsEnablePage = true;
                }
                else if (Header == "ADDBANK")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    AddBankBox.Opacity = 1;
                    vm.TabTitle = "PLAYER TO PLAYER TRANSFER";                    
                    AddBank.Animate("SHOWTAB3", new Animation(v =>
                    {
                        AddBank.IsVisible = true;
                    }, 0.0, 1.0), 1, 1, Easing.Linear);
                    vm.IsEnablePage = true;
                }
                else if (Header == "HISTORY")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    HistoryBox.Opacity = 1;
                    vm.TabTitle = "HISTORY";
                    History.Animate("SHOWTAB4", new Animation(v =>
                    {
                        History.IsVisible = true;
                    }, 0.0, 1.0), 1, 1, Easing.Linear);

                    // A null result means no history; the empty placeholder is shown in place of
                    // the list.
                    _TransHistoryListForDeposit = await vm.ShowTransactionHistory();
                    if (_TransHistoryListForDeposit != null)
                    {

                        EmptyHistryCollection.IsVisible = false;
                        HistoryListCollectionView.ItemsSource = _TransHistoryListForDeposit;
                        HistoryListCollectionView.IsVisible = true;
                    }
                    else
                    {
                        HistoryListCollectionView.IsVisible = false;
                        EmptyHistryCollection.IsVisible = true;
                    }

                    vm.IsEnablePage = true;
                }
                else if (Header == "DASHBOARD")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    DashboardBox.Opacity = 1;
                    vm.TabTitle = "DASHBOARD";
                    Profile.Animate("SHOWTAB5", new Animation(v =>
                    {
                        Profile.IsVisible = true;
                    }, 0.0, 1.0), 1, 1, Easing.Linear);
                    // Both are called without await, so the page is re-enabled as soon as they
                    // return control.
                    BindDashBoardData();
                    GetHistory();
                    vm.IsEnablePage = true;
                }
                else if (Header == "EMAIL")
                {
                    vm.IsEnablePage = false;
                    await HideAllTabs();
                    vm.TabTitle = "CHANGE EMAIL";
                    vm.OldEmailId = App.objMainUserViewModel.UserEmailID;
                    ChangeEmail.Animate("SHOWTAB6", new Animation(v =>
                    {
                        ChangeEmail.IsVisible = true;
                    }, 0.0, 1.0), 1, 1, Easing.Linear);
                    vm.IsEnablePage = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-SetTabs " + ex.Message.ToString());
            }

        }

        private async Task PopupCloseCommand()
        {
            // When a forced update is pending, the modal closes without clearing the lobby flag or
            // cancelling the selected bet.
            if (await ModCommon.IsForceUpdateAvailable())
            {
                await Navigation.PopModalAsync();
                return;
            }

            App.CurrentApp.IsSelectedGameLobby = false;

            // The bet is cancelled before the modal is popped, so the lobby flag and bet are
            // cleared by the time the previous page shows.
            CancelSelectedBet();
            await Navigation.PopModalAsync();
        }

        private async Task OnCloseKYCPopup()
        {
            SetTabs("KYCDocument");
        }

        private async Task OnPaymentSucccessfull()
        {
            // SetTabs is not awaited, so the reference id request starts while the dashboard is
            // still loading.
            SetTabs("DASHBOARD");
            vm.GetRefrenceId();
        }
        public void OnPaymentGatewayTap1(object sender, EventArgs args)
        {
            SetPaymentTab("PayUMoney");
        }
        public void OnPaymentGatewayTap2(object sender, EventArgs args)
        {
            SetPaymentTab("PayTM");
        }
        /// <summary>
        /// Only "PayTM" and "PayUMoney" set the gateway type; any other name leaves it as it was.
        /// </summary>
        private void SetPaymentTab(string StrBtnName)
        {
            try
            {
                if (StrBtnName == "PayTM")
                {
                    vm.PaymentGatewayType = "PayTM";
                }
                else if (StrBtnName == "PayUMoney")
                {
                    vm.PaymentGatewayType = "PayUMoney";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-SetPaymentTab " + ex.Message.ToString());
            }
        }

        public static string GetRandomString()
        {
            // Path.GetRandomFileName returns a random name of 8 characters, a dot and 3 more;
            // removing the dot leaves 11 characters, e.g. "ab12cd34.xyz" becomes "ab12cd34xyz".
            return Path.GetRandomFileName().Replace(".", "");
        }

        public async void OnButtonSaveBank(object sender, EventArgs args)
        {
            try
            {
                // The transfer values are read from vm; the result's STATUS decides what the
                // player is told.
                BankTransaction obj = await vm.SubmitPlayerToPlayerTransfer();
                // Success is an exact match on "Successfull". In that case the opponent, chip and
                // comment fields are cleared so the same transfer is not sent again.
                if (obj.STATUS == "Successfull")
                {
                    CustomToast.ShortMessage("Transaction done successfully with ReferenceId " + obj.REFERENCE);
                    vm.OpponentPlayerName = string.Empty;
                    vm.OpponentPlayerChips = 0;
                    vm.TransferComments = string.Empty;
                }
                else
                {
                    // On any other status, the status text and reference are joined without a
                    // separator and shown as the message.
                    CustomToast.ShortMessage(obj.STATUS + obj.REFERENCE);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-OnButtonSaveBank " + ex.Message.ToString());
            }
        }

        private async void OnWithdrawMoney(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // Disables the entry and the button so the same cash-out cannot be sent twice
                // while the request runs. They are re-enabled after GetCashoutETH returns, and on
                // an error too, so the player can try again.
                vm.IsShowLoadrPage = true;
                vm.IsEnabledWithdrawtextbox = false;
                BtnWithdrawMoney.IsEnabled = false;
                await vm.GetCashoutETH();
                vm.IsEnabledWithdrawtextbox = true;
                BtnWithdrawMoney.IsEnabled = true;
            }
            catch (Exception ex)
            {
                // The loader is hidden only on the error path; on success, hiding it is left to
                // GetCashoutETH or later code.
                vm.IsShowLoadrPage = false;
                vm.IsEnabledWithdrawtextbox = true;
                BtnWithdrawMoney.IsEnabled = true;
                ModCommon.TraceLog("Error Cashier-OnWithdrawMoney " + ex.Message.ToString());
            }
        }

        private async void OnBtnPendingRequest(VisualElement sender, TouchCompletedEventArgs args)
        {

            try
            {
                // The popup opens only after CheckPendingWithdrawRequests has found a pending
                // request.
                if (vm.IsPendingReqTransExists)
                {
                    if (ObjCancelWithdrawRequest != null
                && ObjCancelWithdrawRequest.IsPageOpen)
                    {
                        // Page already opened.. dnt open duplicate.
                        return;
                    }
                    // A new popup is built for each open from the pending transaction vm holds.
                    // RefreshWithdrawTab is wired so the withdraw tab reloads when the popup asks.
                    ObjCancelWithdrawRequest = new CancelWithdrawRequest(vm.ObjPendingWithdrawTrans);
                    ObjCancelWithdrawRequest.IsPageOpen = true;
                    ObjCancelWithdrawRequest.RefreshWithdrawTab += OnRefreshWithdrawTab;
                    await PopupNavigation.Instance.PushAsync(ObjCancelWithdrawRequest);
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error CashierHomePage OnBtnPendingRequest " + e.Message.ToString() + e.StackTrace);
            }

        }

        /// <summary>
        /// Rebuilds the withdraw tab, reloads gateway notes and re-checks pending requests. SetTabs
        /// and CheckPendingWithdrawRequests are not awaited, so all three run overlapped.
        /// </summary>
        public void OnRefreshWithdrawTab()
        {
            SetTabs("WITHDRAW");
            GetPaymentgatewayNotes();
            CheckPendingWithdrawRequests();
        }

        private async void OnShowWithdrawConfirmPopup(WithdrawConditionsData ConfirmData)
        {
            try
            {
                // Same duplicate guard as the pending-request popup: while the previous confirm
                // popup is open, the request is ignored.
                if (ObjWithdrawConfirmPopup != null
                && ObjWithdrawConfirmPopup.IsPageOpen)
                {
                    // Page already opened.. dnt open duplicate.
                    return;
                }
                ObjWithdrawConfirmPopup = new WithdrawConfirmPopup(ConfirmData);
                ObjWithdrawConfirmPopup.IsPageOpen = true;
                // Confirm and close both pop this popup, but only confirm sends the cash-out
                // again.
                ObjWithdrawConfirmPopup.PopupConfirm += WithdrawConfirmation_PopupConfirm;
                ObjWithdrawConfirmPopup.PopupClose += WithdrawConfirmation_PopupClose;
                await PopupNavigation.Instance.PushAsync(ObjWithdrawConfirmPopup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-OnShowWithdrawConfirmPopup " + ex.Message.ToString());
            }
        }

        private async Task WithdrawConfirmation_PopupClose()
        {
            await PopupNavigation.Instance.PopAsync(true);
        }

        private async Task WithdrawConfirmation_PopupConfirm()
        {
            // The popup is removed before the second cash-out request, which passes ForcceCashout
            // set to true.
            await PopupNavigation.Instance.PopAsync(true);
            await vm.GetCashoutETH(ForcceCashout: true);
            return;
        }

        public async void ForWithdrawBank(object sender, EventArgs args)
        {
            try
            {
                // The saved banks are fetched first, so the popup opens with its list already
                // filled.
                var objBankList = new BankListForWithdrawPopup(await vm.GetSavedBanks());
                objBankList.WithdrawBankMenuCommand += LoadWithdrawBankMenuSlide;
                await PopupNavigation.Instance.PushAsync(objBankList);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-ForWithdrawBank " + ex.Message.ToString());
            }
        }

        public async void OnTapSelectBank(object sender, EventArgs args)
        {            
        }

        public void OnUploadBankDocImageClick(object sender, EventArgs args)
        {
            try
            {
             
                // The cropper reports the chosen file path through Success; nothing is stored if
                // the player cancels.
                new ImageCropper()
                {
                    AspectRatioX = 0,
                    AspectRatioY = 0,
                    Success = (imageFile) =>
                    {
                        // The handling runs on the main thread because it sets vm properties bound
                        // to the view.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    // On Android the whole file is read once to measure its size
                                    // against GetFileSize, then read again for the stored bytes.
                                    var ImgLength = File.ReadAllBytes(imageFile).Length;
                                    if (GetFileSize(ImgLength))
                                    {
                                        vm.BankDocImg = ImageSource.FromFile(imageFile);
                                        // The stored name is the last '/' segment of the path,
                                        // e.g. "/storage/pics/id.jpg" gives "id.jpg".
                                        var splitname = imageFile.Split('/');
                                        vm.BankDocPathName = splitname[splitname.Length - 1];                                        

                                        vm.BankDocImageArray = File.ReadAllBytes(imageFile);
                                    }
                                }
                                else if (Device.RuntimePlatform == Device.iOS)
                                {
                                    // On iOS there is no size check, and the file name is always
                                    // "BankDoc1". On other platforms nothing is stored.
                                    vm.BankDocImg = ImageSource.FromFile(imageFile);
                                    vm.BankDocPathName = "BankDoc1";
                                    vm.BankDocImageArray = File.ReadAllBytes(imageFile);
                                }
                            }
                            catch (Exception ex)
                            {
                                ModCommon.TraceLog("Error Cashier - OnUploadBankDocImageClick[INNER] " + ex.Message.ToString());
                            }
                        });
                    }
                }.Show(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier - OnUploadBankDocImageClick " + ex.Message.ToString());
            }
        }
        public void OnDeleteBankDocImageClick(object sender, EventArgs args)
        {
            try
            {
                // Puts back the placeholder image that marks the slot as empty.
                vm.BankDocImg = "AddFiles.png";
                if (vm.BankDocImageArray != null)
                {
                    // Zeroes the image bytes in place, then drops the array, so a cash-out sent
                    // afterwards carries no document.
                    Array.Clear(vm.BankDocImageArray, 0, vm.BankDocImageArray.Length);
                    vm.BankDocImageArray = null;
                }
                vm.BankDocPathName = "";

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier - OnDeleteBankDocImageClick " + ex.Message.ToString());
            }
        }

        private async void OnActionPendingReq()
        {
        }

        /// <summary>
        /// Shows the pending-request button and lays out the withdraw button to match, based on
        /// what vm reports.
        /// </summary>
        public async Task CheckPendingWithdrawRequests()
        {
            try
            {
                // Reset before the fetch so an earlier result cannot survive; if the fetch throws,
                // the flag stays false and the layout is left unchanged.
                vm.IsPendingReqTransExists = false;
                await vm.GetPendingWithdrawRequest();
                if (vm.IsPendingReqTransExists)
                {
                    vm.IsShowPendingWithdrawReqBtn = true;
                    // With a pending request the withdraw button takes only column 2, leaving
                    // columns 0–1 for the pending button; without one it spans all three columns.
                    Grid.SetColumn(BtnWithdrawMoney, 2); Grid.SetColumnSpan(BtnWithdrawMoney, 1);
                }
                else
                {
                    vm.IsShowPendingWithdrawReqBtn = false;
                    Grid.SetColumn(BtnWithdrawMoney, 0); Grid.SetColumnSpan(BtnWithdrawMoney, 3);
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier - CheckPendingWithdrawRequests " + ex.Message.ToString());
            }


        }

        /// <summary>
        /// Returns false only when the length is at least MaxLength and the ratio length/MaxLength,
        /// rounded to two decimals by the format string, is above 3. Example: 3.5×MaxLength gives
        /// "3.5", and 3.5 &gt; 3 rejects the file. Lengths below MaxLength skip the check, and a
        /// conversion error leaves the result true.
        /// </summary>
        public bool GetFileSize(Double legnth)
        {
            bool Istrue = true;
            try
            {
                if (legnth >= MaxLength)
                {
                    if (Convert.ToDouble(string.Format("{0:##.##}", (legnth / MaxLength))) > 3)
                    {
                        Istrue = false;
                        CustomToast.ShortMessage("Please Select Document less than 2 MB");
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-GetFileSize " + ex.Message.ToString());
            }
            return Istrue;
        }

        /// <summary>
        /// Only "ETH" is handled: the two images swap visibility by opacity, with ETHBtn1 hidden
        /// and EThBtn2 shown.
        /// </summary>
        private void SetRadioBtnTabs(string StrName)
        {
            try
            {
                if (StrName == "ETH")
                {
                    ETHBtn1.Opacity = 0;
                    EThBtn2.Opacity = 1;

                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error BigBlind-SetTabs " + ex.Message.ToString());
            }
        }

        private void OnETHBtnClick(object sender, EventArgs args)
        {
            SetRadioBtnTabs("ETH");
        }

        /// <summary>
        /// Converts the entered ETH amount to USDT with a freshly fetched price, then shows the
        /// admin wallet QR panel.
        /// </summary>
        private async void OnConvertintoUSDTAmount(object sender, EventArgs args)
        {
            try
            {
                // The QR row is enlarged before validation, so it grows even when the amount is
                // rejected.
                QrDepositHeight.Height = new GridLength(75, GridUnitType.Star);

                // The entry text is checked for emptiness, but the number used below is
                // vm.EthAmount.
                if (EntryETHAmount.Text == "" || string.IsNullOrEmpty(EntryETHAmount.Text))
                {
                    vm.EthAmount = "0";
                    vm.USDTAmount = 0;
                    CustomToast.ShortMessage("Please Enter Valid ETH Amount");
                }
                else if (Convert.ToDouble(vm.EthAmount) > 0)
                {
                    await vm.GetEthirumPrice();
                    // Example: EthAmount "0.5" with a USDT price of 3000 gives USDTAmount 1500.
                    vm.USDTAmount = Convert.ToDouble(vm.EthAmount) * Convert.ToDouble(vm.ObjCryptoPrice.USDT);
                    vm.IsVisibleAdminWAddpnl = true;
                    vm.WalletIDScanCodeURL = ModCommon.BaseURL + "/WalletIDScanCode.png";
                }
                else
                {
                    vm.EthAmount = "0";
                    vm.USDTAmount = 0;
                    CustomToast.ShortMessage("Please Enter Valid ETH Amount");
                }
            }
            catch
            {
                vm.EthAmount = "0";
                vm.USDTAmount = 0;
            }
        }

        private async void OnProceedDeposit(object sender, EventArgs args)
        {
            try
            {
                // The address is validated first; an invalid one only shows a toast, and the panel
                // state does not change.
                if (vm.IsEthereumAddressValid(vm.UserWalletID))
                {
                    QrDepositHeight.Height = new GridLength(1, GridUnitType.Star);
                    // With no saved wallet the entered address is saved through vm. With a saved
                    // one, the amount panel opens and the address stays locked.
                    if (App.objMainUserViewModel.UserWalletID == "NOT FOUND")
                    {
                        await vm.GetSaveMyWalletAddress();
                    }
                    else
                    {
                        vm.IsVisibleAmountpnl = true;
                        vm.IsEnableWalletAddTbox = false;
                        vm.IsVisibleAdminWAddpnl = false;
                        vm.IsVerifiedWallet = true;
                    }
                }
                else
                {
                    CustomToast.ShortMessage("Please enter valid wallet address.");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-OnProceedWithdraw " + ex.Message.ToString());
            }
        }

        private void OnbtnCopyAdminWalletId(object sender, EventArgs e)
        {
            // The clipboard write is not awaited, so the toast appears before the copy has
            // finished.
            Xamarin.Essentials.Clipboard.SetTextAsync(vm.AdminWalletID);
            CustomToast.ShortMessage("copied.");
        }

        private async void OnChangeEmailId(object sender, EventArgs e)
        {
            await vm.ChangeEmailAddress();
        }

        protected override void OnDisappearing()
        {
            // Leaving the page clears the polling flag, so the gas timer stops at its next tick,
            // up to 65 seconds later.
            vm.ISGetContinousGasPrise = false;
            base.OnDisappearing();
        }
    }
}
