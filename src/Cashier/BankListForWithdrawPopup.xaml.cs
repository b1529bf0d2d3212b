/*
 * Shows a popup list of banks for a withdrawal and returns the user's pick through events before
 * closing. The constructor copies each bank from a dynamic source into view-model items, and the
 * list view and the selection logic share them. A tap marks one item, fetches the player's saved
 * account for that bank and adds the account name and number when the server sends both.
 * Subscribers get the results only if they attach to the events before a tap.
 */
using MisaZa.LanguageHelpers;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Cashier;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankListForWithdrawPopup : PopupPage
    {
        CashierViewModel vm = new CashierViewModel();

        /// <summary>
        /// Refers to the same collection as the view model's list and the list view's items, so
        /// marking an item through it marks the shown row's data.
        /// </summary>
        IEnumerable<CashierViewModel.AllBanks> BankListData;

        public event WithdrawBankMenuCommandDelegate WithdrawBankMenuCommand;
        public event DisableAcctNumFieldWithDrawDelegate DisableAcctNumFieldWithDraw;

        public BankListForWithdrawPopup(dynamic TempObj)
        {
            BindingContext = vm;

            InitializeComponent();

            ObservableCollection<CashierViewModel.AllBanks> ListBankForWithdraw = new ObservableCollection<CashierViewModel.AllBanks>();

            // Each item is read dynamically and must expose MyBankName and BankID, or the runtime
            // binder throws here.
            foreach (var item in TempObj)
            {
                // An opacity pair of 1 and 0 means unselected; selection swaps the two values.
                CashierViewModel.AllBanks AllBanksObj = new CashierViewModel.AllBanks
                {
                    MyBankName = item.MyBankName,
                    BankID = item.BankID,
                    ImageOpacity1 = 1,
                    ImageOpacity2 = 0
                };

                ListBankForWithdraw.Add(AllBanksObj);

            }

            vm.WithdrawSavedBankList = ListBankForWithdraw;

            BankListData = vm.WithdrawSavedBankList;

            BankListView.ItemsSource = vm.WithdrawSavedBankList;
        }

        void BankItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;

                BankListItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BankItemTapped " + ex.Message.ToString());
            }
        }

        //when selected
        public async void BankListItemTapped(dynamic ObjTemp)
        {
            try
            {
                // Every item is reset first so that only the tapped one ends up marked.
                foreach (var item in BankListData)
                {
                    item.ImageOpacity2 = 0;
                    item.ImageOpacity1 = 1;
                }

                ObjTemp.ImageOpacity1 = 0;
                ObjTemp.ImageOpacity2 = 1;

                List<string> ArrBank = new List<string>();
                // Takes only the first marked item, so ArrBank starts as bank name then bank ID.
                foreach (var item in BankListData.Where(x => x.ImageOpacity2 == 1))
                {
                    ArrBank.Add(item.MyBankName);
                    ArrBank.Add(item.BankID);
                    break;
                }

                // The bank name, not the ID, is sent to look up the saved account.
                var ResultObj = await vm.GetPlayerWithdrawAccountDetials(ArrBank[0]);

                // The response body is a JSON-encoded string, unwrapped to plain text here.
                string Result = JsonConvert.DeserializeObject<string>(ResultObj);

                if (!string.IsNullOrWhiteSpace(Result))
                {
                    string[] NameNumberArray = Result.Split('|');
                    // For a result like "A|123", ArrBank becomes name, ID, "A", "123"; extra parts
                    // are ignored.
                    if (NameNumberArray.Length > 1)
                    {
                        ArrBank.Add(NameNumberArray[0]);
                        ArrBank.Add(NameNumberArray[1]);

                        DisableAcctNumFieldWithDraw?.Invoke();
                    }
                }

                if (ArrBank.Count > 0)
                {
                    WithdrawBankMenuCommand?.Invoke(ArrBank);

                    // Pops only when a popup is open, so closing never runs on an empty stack.
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        await PopupNavigation.Instance.PopAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BankListItemTapped " + ex.Message.ToString());
            }
        }

        private async void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns false, so the back press is left to the default handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

    }
}
