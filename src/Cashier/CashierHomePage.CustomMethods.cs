/*
 * Handles part of the cashier page: hiding its tab views, copying a picked bank's details into the
 * view model `vm`, resetting the withdraw form, asking the server to refill play chips, and
 * binding named XAML elements to fields. Bank pickers pass lists of strings or indexes into the
 * Load*MenuSlide methods, which write only `vm` properties that the page binds to. Every method
 * catches its own exceptions and writes them to ModCommon.TraceLog instead of passing them on, so
 * callers cannot tell that a step failed. __InitComponentRuntime has to run before the other
 * methods, because they dereference the element fields it fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MisaZa.NativeControls;
using MisaZa.UtilityClasses;
using MisaZa.Views.ActionButton;
using MisaZa.Views.CommanPages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Cashier
{
    public partial class CashierHomePage : ContentPage
    {
        #region Custom Methods

        /// <summary>
        /// Hide all tabs - ProfileImageTapped, EmailTabTapped, BankHistryTapped, AddBankTapped, WithdrawTapped, DepositTapped
        /// </summary>
        private async Task HideAllTabs()
        {
            // The method contains no await, so it runs synchronously and returns an already
            // completed task.
            try
            {
                // Each Animate call runs a one-millisecond animation whose callback sets IsVisible
                // to false, so each tab is hidden on the animation tick rather than at this line;
                // on a given element, starting another animation under the same handle name
                // replaces the running one.
                DepositMoney.Animate("HIDETAB1", new Animation(v => DepositMoney.IsVisible = false, 0, 1), 1, 1, Easing.Linear);
                WithdrawMoney.Animate("HIDETAB2", new Animation(v => WithdrawMoney.IsVisible = false, 0, 1), 1, 1, Easing.Linear);
                AddBank.Animate("HIDETAB3", new Animation(v => AddBank.IsVisible = false, 0, 1), 1, 1, Easing.Linear);
                History.Animate("HIDETAB4", new Animation(v => History.IsVisible = false, 0, 1), 1, 1, Easing.Linear);
                this.Profile.Animate("HIDETAB5", new Animation(v => this.Profile.IsVisible = false, 0, 1), 1, 1, Easing.Linear);
                this.ChangeEmail.Animate("HIDETAB6", new Animation(v => this.ChangeEmail.IsVisible = false, 0, 1), 1, 1, Easing.Linear);
                // Setting Opacity to 0 hides these three images but keeps them in the layout, so
                // the menu grid does not reflow.
                AddBankBox.Opacity = 0;
                HistoryBox.Opacity = 0;
                DashboardBox.Opacity = 0;
            }
            catch (Exception ex)
            {
                // The exception is only logged, so the caller's await still finishes normally.
                ModCommon.TraceLog("Error Cashier-HideAllTabs " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loading Bank Menu Slide
        /// </summary>
        private async void LoadBankMenuSlide(dynamic objAllBanks)
        {
            // Because the argument is dynamic, the assignment is type-checked only at run time; a
            // value that cannot convert to SelectedBank's type throws, and the catch only logs it.
            try
            {
                //get Bank Detail for dropdown
                this.vm.SelectedBank = objAllBanks;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-LoadBankMenuSlide " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loading Save Bank Menu Slide
        /// </summary>
        private async void LoadSaveBankMenuSlide(List<string> objCommandParameter, List<int> Index)
        {
            // Only the first element of each list is used; an empty list makes First throw, which
            // the catch logs.
            try
            {
                //get Bank Detail index
                //set item index in selected picker
                this.vm.SelectedBankName = objCommandParameter.First();
                // If Index is empty, SelectedBankName has already been changed here while the
                // other bank fields keep their previous values.
                this.vm.BankIndex = Index.First();

                // BankIndex is used directly as a position in objdetails; for example, Index [2]
                // copies the eight fields of objdetails[2]. An index outside the list throws
                // before any of these fields are written, and the catch logs it.
                this.vm.BankName = this._BankDetailList.objdetails[this.vm.BankIndex].BankName;
                this.vm.AccountName = this._BankDetailList.objdetails[this.vm.BankIndex].AccountName;
                this.vm.AccountNumber = this._BankDetailList.objdetails[this.vm.BankIndex].AccountNo;
                this.vm.IFSCCode = this._BankDetailList.objdetails[this.vm.BankIndex].IFSC_Code;
                this.vm.BranchName = this._BankDetailList.objdetails[this.vm.BankIndex].Branch;
                this.vm.UserCity = this._BankDetailList.objdetails[this.vm.BankIndex].City;
                this.vm.AccountType = this._BankDetailList.objdetails[this.vm.BankIndex].AccountType;
                this.vm.ShowBankAddress = this._BankDetailList.objdetails[this.vm.BankIndex].Address;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-LoadSaveBankMenuSlide " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Withdraw Load Bank Menu Slide
        /// </summary>
        private async void LoadWithdrawBankMenuSlide(List<string> objBankDetails)
        {
            try
            {
                //Load Bank menu at Withdraw Tab
                this.vm.SavedBankName = objBankDetails[0];
                // Items 0 and 1 are read unconditionally; a list with fewer than two items throws,
                // and the catch logs it.
                this.vm.WithdrawIFSCCode = objBankDetails[1];
                // With more than two items the list must hold four, adding the account holder's name
                // and then the account number (the order BankListForWithdrawPopup sends them in).
                if (objBankDetails.Count > 2)
                {
                    // Index 3 is read first, so a list of exactly three items throws before either
                    // account field changes, and both keep their old values.
                    this.vm.BankAccountNumber = objBankDetails[3];
                    this.vm.BankAccountName = objBankDetails[2];
                }
                else
                {
                    // With exactly two items, the account fields are cleared so that values from
                    // an earlier selection do not remain.
                    this.vm.BankAccountNumber = string.Empty;
                    this.vm.BankAccountName = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-LoadWithdrawBankMenuSlide " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reload play chips and refresh credit info
        /// </summary>
        private async void ReloadChips()
        {
            try
            {
                try
                {
                    // The work is only queued onto the main thread, so these try blocks catch
                    // failures to queue it; an exception thrown inside the lambda is not caught by
                    // them.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The REFILLPLAYMONEY message carries the user's email and SkinID as
                        // tab-separated fields and ends with a newline. The string passed to
                        // string.Format has no placeholders, so it is sent as built.
                        App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("REFILLPLAYMONEY\t" + App.objMainUserViewModel.UserEmail + "\t" + App.objMainUserViewModel.SkinID + "\n"));
                        // CREDITINFO is sent after the refill on the same client and in the same
                        // main-thread callback, so it always goes out second.
                        App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));
                        // The toast appears right after the commands are sent, without waiting for
                        // any reply from the server.
                        CustomToast.ShortMessage("Chips reload successfully");
                    });
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error IPhoneMenuOption OnDashboardClick" + ex.Message.ToString());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-ReloadChips " + ex.Message.ToString());
            }
        }

        /// <summary>  
        /// on popup close event  
        /// </summary>  
        public async Task EmailVerifiedPopupClose()
        {
            // This handler does something only when the email is verified; if it is not, the tabs
            // stay as they are.
            try
            {
                //set the tab for email verify 
                if (App.objMainUserViewModel.IsEmailVerified)
                {
                    // SetTabs is passed BindEmailFromTab to choose which tab to show once
                    // verification is confirmed.
                    this.SetTabs(this.BindEmailFromTab);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-PopupCloseCommand " + ex.Message.ToString());
            }
        }

        /// <summary>  
        /// Reset Withdraw Controls 
        /// </summary>  
        public async Task ResetWithdrawControls()
        {
            try
            {
                // Puts the withdraw form back to its defaults: empty entries, the "Select Bank"
                // placeholder, and a masked account number.
                this.vm.WithdrawAmount = "";
                this.vm.Password = "";
                this.vm.SavedBankName = "Select Bank";
                this.vm.SavedAccountNumber = "***************";
                this.vm.WithdrawAcctNo = "";
                this.vm.WithdrawIFSCCode = "";
                this.vm.WithdrawMsg = "";
                // Both the withdraw message and the loader are hidden, so no status from an
                // earlier attempt stays on screen.
                this.vm.IsShowWithdrawMsg = false;
                this.vm.IsShowLoadrPage = false;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-WithdrawConfirmation_PopupClose " + ex.Message.ToString());
            }
        }
        
        /// <summary>
        /// Loads the page's XAML and then resolves each x:Name into its field, so this must run
        /// before any method that touches these elements.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // LoadFromXaml builds the visual tree and the name scope that every FindByName lookup
            // below searches, so it has to come first.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(CashierHomePage));
            GlobalGrid = this.FindByName<Grid>("GlobalGrid");
            MenuGrid = this.FindByName<Grid>("MenuGrid");
            this.ImgHistry = this.FindByName<Image>("ImgHistry");
            this.lblHistry = this.FindByName<Label>("lblHistry");
            this.HistoryBox = this.FindByName<Image>("HistoryBox");
            this.ImgProfile = this.FindByName<Image>("ImgProfile");
            this.lblDashboard = this.FindByName<Label>("lblDashboard");
            this.DashboardBox = this.FindByName<Image>("DashboardBox");
            this.ImgAddBank = this.FindByName<Image>("ImgAddBank");
            this.lblAddBank = this.FindByName<Label>("lblAddBank");
            this.AddBankBox = this.FindByName<Image>("AddBankBox");
            this.TabTitle = this.FindByName<Label>("TabTitle");
            this.DepositMoney = this.FindByName<ScrollView>("DepositMoney");
            // Lookups can return non-view objects too; this one returns a row definition of a grid
            // rather than a visual element.
            this.QrDepositHeight = this.FindByName<RowDefinition>("QrDepositHeight");
            this.ETHBtn1 = this.FindByName<Image>("ETHBtn1");
            this.EThBtn2 = this.FindByName<Image>("EThBtn2");
            this.lblEtherium = this.FindByName<Label>("lblEtherium");
            this.lblNoteMessage = this.FindByName<Label>("lblNoteMessage");
            this.lblNoteMessage1 = this.FindByName<Label>("lblNoteMessage1");
            this.LblWalletAddress = this.FindByName<Label>("LblWalletAddress");
            this.ImgVerifiedWallet = this.FindByName<Image>("ImgVerifiedWallet");
            this.EntryWalletAddress = this.FindByName<NativeEntry>("EntryWalletAddress");
            this.btnProceed = this.FindByName<SubmitImage>("btnProceed");
            this.lblETHAmount = this.FindByName<Label>("lblETHAmount");
            this.EntryETHAmount = this.FindByName<NativeEntry>("EntryETHAmount");
            this.lblUsdtAmount = this.FindByName<Label>("lblUsdtAmount");
            this.EntryUsdtAmount = this.FindByName<NativeEntry>("EntryUsdtAmount");
            this.btnConvert = this.FindByName<SubmitImage>("btnConvert");
            this.LblKryptoAddress = this.FindByName<Label>("LblKryptoAddress");
            this.EntrykryptoAddress = this.FindByName<NativeEntry>("EntrykryptoAddress");
            this.btnCopyWalletId = this.FindByName<Image>("btnCopyWalletId");
            this.LblScanner = this.FindByName<Label>("LblScanner");
            this.WithdrawMoney = this.FindByName<ScrollView>("WithdrawMoney");
            this.txtWithdraWalletId = this.FindByName<NativeEntry>("txtWithdraWalletId");
            this.txtEnterAmount = this.FindByName<NativeEntry>("txtEnterAmount");
            this.BtnWithdrawMoney = this.FindByName<SubmitImage>("BtnWithdrawMoney");
            this.AddBank = this.FindByName<ScrollView>("AddBank");
            this.EntryAccountName = this.FindByName<NativeEntry>("EntryAccountName");
            this.EntryAccountNumber = this.FindByName<NativeEntry>("EntryAccountNumber");
            this.EntryIFSC = this.FindByName<NativeEntry>("EntryIFSC");
            this.BtnTransferMoney = this.FindByName<SubmitImage>("BtnTransferMoney");
            this.lblAdBankNote = this.FindByName<Label>("lblAdBankNote");
            this.AddBankLoder = this.FindByName<ActivityIndicator>("AddBankLoder");
            this.History = this.FindByName<Grid>("History");
            this.HistoryListCollectionView = this.FindByName<CollectionView>("HistoryListCollectionView");
            this.EmptyHistryCollection = this.FindByName<Label>("EmptyHistryCollection");
            this.Profile = this.FindByName<ScrollView>("Profile");
            this.BG_PlayerAvatar = this.FindByName<Image>("BG_PlayerAvatar");
            this.PlayerAvatar = this.FindByName<Image>("PlayerAvatar");
            this.lblCash = this.FindByName<Label>("lblCash");
            this.lblAgent = this.FindByName<Label>("lblAgent");
            this.lblVIPPoints = this.FindByName<Label>("lblVIPPoints");
            this.lblHandsPlayed = this.FindByName<Label>("lblHandsPlayed");
            this.lblYourIP = this.FindByName<Label>("lblYourIP");
            this.lblCredits = this.FindByName<Label>("lblCredits");
            this.lblAvailCredit = this.FindByName<Label>("lblAvailCredit");
            this.lblTotalCredit = this.FindByName<Label>("lblTotalCredit");
            this.lblCreditATable = this.FindByName<Label>("lblCreditATable");
            this.lblHistory = this.FindByName<Label>("lblHistory");
            this.HistoryList = this.FindByName<ListView>("HistoryList");
            this.ChangeEmail = this.FindByName<ScrollView>("ChangeEmail");
            this.LblEmailAddress = this.FindByName<Label>("LblEmailAddress");
            this.EntryEmailAddress = this.FindByName<NativeEntry>("EntryEmailAddress");
            this.btnChangeEmail = this.FindByName<SubmitImage>("btnChangeEmail");
            // PageLoader is resolved as the app's own LoadingPage type rather than a built-in
            // control.
            this.PageLoader = this.FindByName<MisaZa.Views.CommanPages.LoadingPage>("PageLoader");
            // TabPageLoder is a separate ActivityIndicator from AddBankLoder, so each loading
            // spinner on the page can be shown or hidden on its own.
            this.TabPageLoder = this.FindByName<ActivityIndicator>("TabPageLoder");
        }
        #endregion
    }
}
