using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using Android.Widget;
using MisaZa.Views.ActionButton;
using MisaZa.Views.Cashier;
using MisaZa.Views.CommanPages;
using MisaZa.Views.Lobby;
using MisaZa.Views.MoneyContoller;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace MisaZa.Tests
{
    public class CashierTests
    {
        /// <summary>Signs in and opens the cashier from the home page.</summary>
        static Phone OpenCashier(string email = "player1@misaza.test", string password = "secret1")
        {
            var phone = new Phone();
            // PopupNavigation.Instance is one static stack shared by every Phone, so popups left
            // by an earlier fact are popped before this one signs in.
            PopupNavigation.Instance.PopAllAsync();
            phone.SignIn(email, password);
            phone.Run("tap btnCashier");
            // The tap's navigation completes asynchronously, so the helper waits for the cashier
            // page before handing the phone back.
            phone.Until(() => phone.Page is CashierHomePage);
            return phone;
        }

        /// <summary>
        /// Gives 0 for a null sequence, so a wait such as Count(list.ItemsSource) == 10 can start
        /// before the list is bound without throwing.
        /// </summary>
        static int Count(IEnumerable items) => items?.Cast<object>().Count() ?? 0;

        /// <summary>
        /// The topmost popup of type T on the shared stack, or null when none is shown.
        /// </summary>
        static T Popup<T>() => PopupNavigation.Instance.PopupStack.OfType<T>().LastOrDefault();

        static string File(int bytes)
        {
            // Each call makes a uniquely named file whose size is all that matters to the facts,
            // e.g. 3 * 1024 * 1024 = 3,145,728 bytes for the over-2 MB case.
            var path = Path.Combine(Path.GetTempPath(), "misaza-doc-" + Guid.NewGuid().ToString("N") + ".png");
            System.IO.File.WriteAllBytes(path, new byte[bytes]);
            return path;
        }

        static GameServerStandIn.CashierAccount Account(Phone phone, string email) => phone.Server.Data.cashierAccounts[email];

        [Fact]
        public void Record_ShowsTheFirstTenThenAllOnTap()
        {
            using (var phone = OpenCashier())
            {
                var list = phone.Find<ListView>("historyBindableLayout");
                // The first page of history comes from the server, so the fact waits for ten rows
                // of player1's twelve.
                phone.Until(() => Count(list.ItemsSource) == 10);
                Assert.Equal("DEPOSIT WITHDRAW RECORD", phone.Find<Label>("toolBarTitle").Text);
                phone.Run("tap DipositWithdrawHistory");
                // Asserted without waiting, so the tap must show all twelve rows from what is
                // already loaded.
                Assert.Equal(12, Count(list.ItemsSource));
            }
        }

        [Fact]
        public void Record_EmptyHistory_ShowsNoDataAndTheTapSaysSo()
        {
            using (var phone = OpenCashier("player2@misaza.test", "secret2"))
            {
                // player2 has no records, so noData appears once the empty answer arrives, and the
                // tap only reports it.
                phone.Until(() => phone.Find<Label>("noData").IsVisible);
                phone.Run("tap DipositWithdrawHistory");
                Assert.Equal("There is no data.", phone.Find<Label>("lblMessage").Text);
            }
        }

        [Fact]
        public void Record_EachModeSwitchRunsItsModeOnConvert()
        {
            using (var phone = OpenCashier())
            {
                // Each switch relabels ConvertBtn and decides what Convert does: recharge opens
                // the Recharge page, cryptocurrency is not open yet, and money convert asks for
                // staff verification.
                phone.Run("tap ChargingSwitch");
                Assert.Equal("Recharge", phone.Find<Button>("ConvertBtn").Text);
                phone.Run("tap ConvertBtn");
                phone.Until(() => phone.Page is Recharge);
                phone.Run("tap ImgClosePopup");
                phone.Until(() => phone.Page is CashierHomePage);
                phone.Run("tap cryptocurrencySwitch");
                phone.Run("tap ConvertBtn");
                Assert.Equal("This is not open yet.", phone.Find<Label>("lblMessage").Text);
                phone.Run("tap ImgClosePopup");
                phone.Run("tap MoneyConvertSwitch");
                phone.Run("tap ConvertBtn");
                Assert.Equal("Please ask the staff to verify your account.", phone.Find<Label>("lblMessage").Text);
            }
        }

        [Fact]
        public void AddBank_VerifiedOpensTheForm_NotVerifiedIsRefused()
        {
            using (var phone = OpenCashier())
            {
                phone.Run("tap AddBankBtn");
                phone.Until(() => phone.Page is AddBankInfo);
            }
            using (var phone = OpenCashier("player2@misaza.test", "secret2"))
            {
                // player2 is unverified, so an alert popup gives the reason and the cashier page
                // stays on top.
                phone.Run("tap AddBankBtn");
                Assert.Equal("Your account is not verified.", Popup<Custom_Alert_Recipt>().Title);
                Assert.IsType<CashierHomePage>(phone.Page);
            }
        }

        [Fact]
        public void Deposit_SavesAValidWalletConvertsAndCopiesTheAdminWallet()
        {
            using (var phone = OpenCashier())
            {
                phone.Run("tap lblDepositTab");
                phone.Run("type EntryWalletAddress 0x12");
                phone.Run("tap btnProceed");
                // A too-short address is refused with a toast at once, with no wait.
                Assert.Equal("Please enter valid wallet address.", Toast.LastShown);
                phone.Run("type EntryWalletAddress 0x2222222222222222222222222222222222222222");
                phone.Run("tap btnProceed");
                // A valid 42-character address is saved on the server, so the fact waits on the
                // stored walletId.
                phone.Until(() => Account(phone, "player1@misaza.test").walletId == "0x2222222222222222222222222222222222222222");
                phone.Run("type EntryETHAmount 0.5");
                phone.Run("tap btnConvert");
                phone.Until(() => phone.Find<Entry>("EntryUsdtAmount").Text == "1000.00");
                phone.Run("tap btnCopyWalletId");
                // The copy button puts the server's admin wallet id, not the player's own, on the
                // clipboard.
                Assert.Equal(phone.Server.Data.cashier.adminWalletId, Xamarin.Essentials.Clipboard.GetTextAsync().Result);
            }
        }

        [Fact]
        public void Withdraw_FeeIsConfirmedThenThePendingRequestIsCancelled()
        {
            using (var phone = OpenCashier("player2@misaza.test", "secret2"))
            {
                var player = phone.Server.Data.FindByEmail("player2@misaza.test");
                phone.Run("tap lblWithdrawTab");
                // The gas price arrives from the server after the tab opens, so the amount is
                // typed only once it shows.
                phone.Until(() => phone.Find<Label>("lblGasPrice").Text == "Gas price: 21 gwei");
                phone.Run("type txtEnterAmount 200");
                phone.Run("tap BtnWithdrawMoney");
                // 200 requested gives 150.00 received, so a fee of 50 is shown before BtnConfirm.
                Assert.Equal("You receive: 150.00", phone.Find<Label>("lblNetAmount").Text);
                phone.Run("tap BtnConfirm");
                // Confirming takes the full 200 from player2's 8000, both in the view model and on
                // the server.
                phone.Until(() => App.objMainUserViewModel.PlayerChip == 7800);
                Assert.Equal(7800, player.chips);
                phone.Run("tap btnPendingRequest");
                phone.Run("tap BtnCancelRequest");
                // Cancelling refunds the 200, clears pendingWithdraw and hides the pending-request
                // button.
                phone.Until(() => App.objMainUserViewModel.PlayerChip == 8000);
                Assert.Null(Account(phone, "player2@misaza.test").pendingWithdraw);
                Assert.False(phone.Find<SubmitImage>("btnPendingRequest").IsVisible);
            }
        }

        [Fact]
        public void Withdraw_OverTheBalance_IsRefused()
        {
            using (var phone = OpenCashier("player2@misaza.test", "secret2"))
            {
                phone.Run("tap lblWithdrawTab");
                phone.Run("type txtEnterAmount 9000");
                phone.Run("tap BtnWithdrawMoney");
                // 9000 exceeds player2's 8000 chips, so the refusal shows in lblWithdrawMsg and
                // the balance is untouched.
                phone.Until(() => phone.Find<Label>("lblWithdrawMsg").Text == "Insufficient balance.");
                Assert.Equal(8000, phone.Server.Data.FindByEmail("player2@misaza.test").chips);
            }
        }

        [Fact]
        public void Transfer_MovesChipsToTheOtherPlayer_UnknownPlayerIsRefused()
        {
            using (var phone = OpenCashier())
            {
                phone.Run("tap lblAddBank");
                phone.Run("type EntryAccountName nobody@misaza.test");
                // EntryAccountNumber carries the amount and EntryAccountName the recipient, at
                // first an e-mail no player has.
                phone.Run("type EntryAccountNumber 500");
                phone.Run("tap BtnTransferMoney");
                // The toast is compared exactly, including its trailing space.
                phone.Until(() => Toast.LastShown == "Player not found. ");
                phone.Run("type EntryAccountName 1002");
                phone.Run("tap BtnTransferMoney");
                // 1002 reaches player2, who goes from 8000 to 8500, while player1 ends at 24500
                // and so started with 25000.
                phone.Until(() => App.objMainUserViewModel.PlayerChip == 24500);
                Assert.Equal(8500, phone.Server.Data.FindByEmail("player2@misaza.test").chips);
                Assert.StartsWith("Transaction done successfully with ReferenceId TR", Toast.LastShown);
            }
        }

        [Fact]
        public void History_ListsEveryTransaction_EmptyShowsTheEmptyView()
        {
            using (var phone = OpenCashier())
            {
                phone.Run("tap lblHistry");
                // All twelve of player1's transactions are listed, while player2's empty history
                // shows the collection's empty label.
                phone.Until(() => Count(phone.Find<CollectionView>("HistoryListCollectionView").ItemsSource) == 12);
            }
            using (var phone = OpenCashier("player2@misaza.test", "secret2"))
            {
                phone.Run("tap lblHistry");
                phone.Until(() => phone.Find<Label>("EmptyHistryCollection").IsVisible);
            }
        }

        [Fact]
        public void Dashboard_ShowsTheServersFigures()
        {
            using (var phone = OpenCashier())
            {
                phone.Run("tap lblDashboard");
                // The total comes from the server with two decimals, and the list holds the same
                // twelve transactions.
                phone.Until(() => phone.Find<Label>("lblTotalCredit").Text == "Total: 26200.00");
                Assert.Equal("Agent: Agent Ravi", phone.Find<Label>("lblAgent").Text);
                Assert.Equal(12, Count(phone.Find<ListView>("HistoryList").ItemsSource));
            }
        }

        [Fact]
        public void ChangeEmail_ChangesTheAddress_ATakenOneIsRefused()
        {
            using (var phone = OpenCashier())
            {
                phone.Run("tap lblEmailTab");
                Assert.Equal("player1@misaza.test", phone.Find<Entry>("EntryEmailAddress").Text);
                phone.Run("type EntryEmailAddress player2@misaza.test");
                phone.Run("tap btnChangeEmail");
                // An address that another player already uses is refused with a toast.
                phone.Until(() => Toast.LastShown == "This e-mail address is taken.");
                phone.Run("type EntryEmailAddress new1@misaza.test");
                phone.Run("tap btnChangeEmail");
                // On success both the view model and the server's record move to the new address.
                phone.Until(() => App.objMainUserViewModel.UserEmail == "new1@misaza.test");
                Assert.NotNull(phone.Server.Data.FindByEmail("new1@misaza.test"));
            }
        }

        [Fact]
        public void BankDocument_OverTwoMegabytesIsRefused_ThenPickedAndDeleted()
        {
            using (var phone = OpenCashier())
            {
                phone.Run("tap lblWithdrawTab");
                phone.Run("tap imgBankDoc");
                phone.Run("pick " + File(3 * 1024 * 1024));
                // 3 MB is over the 2 MB limit, so a toast refuses the file and no document name is
                // shown.
                Assert.Equal("Please Select Document less than 2 MB", Toast.LastShown);
                Assert.True(string.IsNullOrEmpty(phone.Find<Label>("lblBankDocName").Text));
                string small = File(1000);
                phone.Run("tap imgBankDoc");
                phone.Run("pick " + small);
                // The 1000-byte file is accepted and its bare file name, without folder, fills the
                // label.
                Assert.Equal(Path.GetFileName(small), phone.Find<Label>("lblBankDocName").Text);
                phone.Run("tap imgDeleteBankDoc");
                // Deleting puts the AddFiles.png placeholder back.
                Assert.Equal("AddFiles.png", ((FileImageSource)phone.Find<Image>("imgBankDoc").Source).File);
            }
        }

        [Fact]
        public void ReloadPlayChips_ReachesTheServerAndShowsTheNewBalance()
        {
            using (var phone = OpenCashier("player2@misaza.test", "secret2"))
            {
                phone.Run("tap lblDashboard");
                phone.Run("tap btnReloadChips");
                phone.Until(() => App.objMainUserViewModel.PlayerChip == 10000);
                // Reloading takes player2 from 8000 to 10000, shown with a thousands separator.
                Assert.Equal("Chips: 10,000", phone.Find<Label>("lblPlayerChips").Text);
                // The server's log of received lines shows the sender, '>', REFILLPLAYMONEY and
                // then a tab before the player's e-mail.
                Assert.Contains(phone.Server.Received, l => l.StartsWith("player2@misaza.test>REFILLPLAYMONEY\tplayer2@misaza.test"));
            }
        }

        [Fact]
        public void BankList_ChosenBankFillsHolderNumberAndIfsc()
        {
            using (var phone = OpenCashier())
            {
                phone.Run("tap lblWithdrawTab");
                phone.Run("tap lblSelectBank");
                // The bank list sits in a popup that loads from the server; the ?. and Count's
                // null case let the wait begin before the list view exists.
                phone.Until(() => Count(phone.Find<ListView>("BankListView")?.ItemsSource) == 2);
                phone.Run("tap BankListView 0");
                // Choosing the first of the two banks closes the popup and fills the holder,
                // number and IFSC labels.
                phone.Until(() => PopupNavigation.Instance.PopupStack.Count == 0);
                Assert.Equal("Player One", phone.Find<Label>("lblBankAccountName").Text);
                Assert.Equal("123456789012", phone.Find<Label>("lblBankAccountNumber").Text);
                Assert.Equal("SBIN0001234", phone.Find<Label>("lblWithdrawIFSC").Text);
            }
        }

        [Fact]
        public void Withdraw_CarriesTheChosenBankAndTheDocument_ToThePendingRequest()
        {
            using (var phone = OpenCashier())
            {
                // A wallet address is saved first, as in the deposit fact, before the withdrawal
                // is filled in.
                phone.Run("tap lblDepositTab");
                phone.Run("type EntryWalletAddress 0x2222222222222222222222222222222222222222");
                phone.Run("tap btnProceed");
                phone.Run("tap lblWithdrawTab");
                phone.Run("type txtEnterAmount 6000");
                phone.Run("tap lblSelectBank");
                phone.Until(() => Count(phone.Find<ListView>("BankListView")?.ItemsSource) == 2);
                phone.Run("tap BankListView 0");
                string doc = File(1000);
                phone.Run("tap imgBankDoc");
                phone.Run("pick " + doc);
                phone.Run("tap BtnWithdrawMoney");
                // The request reaches the server asynchronously, so the fact waits until a pending
                // withdrawal is stored.
                phone.Until(() => Account(phone, "player1@misaza.test").pendingWithdraw != null);
                var pending = Account(phone, "player1@misaza.test").pendingWithdraw;
                // The stored request carries the chosen bank's details, compared as one tuple, and
                // the document's exact bytes.
                Assert.Equal(("State Bank", "SBIN0001234", "Player One", "123456789012"), (pending.BankName, pending.IFSCCode, pending.AccountName, pending.AccountNumber));
                Assert.Equal(System.IO.File.ReadAllBytes(doc), pending.BankDocument);
            }
        }

        [Fact]
        public void DepositNote_ShowsTheDepositOrTheWithdrawNotes()
        {
            using (var phone = OpenCashier())
            {
                phone.Run("tap lblDepositTab");
                phone.Run("tap btnDepositNote");
                // Each tab's note button shows only that tab's notes and leaves the other grid
                // hidden.
                Assert.True(phone.Find<ScrollView>("NoteGrid").IsVisible);
                Assert.False(phone.Find<ScrollView>("WithdrawNoteGrid").IsVisible);
                phone.Run("tap ImgClosePopup");
                phone.Run("tap lblWithdrawTab");
                phone.Run("tap btnWithdrawNote");
                Assert.True(phone.Find<ScrollView>("WithdrawNoteGrid").IsVisible);
                Assert.False(phone.Find<ScrollView>("NoteGrid").IsVisible);
            }
        }

        [Fact]
        public void ClosePaymentGateway_NoAndXKeepTheCashier_YesClosesIt()
        {
            using (var phone = OpenCashier())
            {
                // Back opens a popup asking whether to close the cashier; No and the X both
                // dismiss it and leave CashierHomePage on top, while Yes returns to MainTabPage.
                phone.Run("back");
                phone.Run("tap BtnNo");
                Assert.Empty(PopupNavigation.Instance.PopupStack);
                phone.Run("back");
                phone.Run("tap ImgClosePopup");
                Assert.Empty(PopupNavigation.Instance.PopupStack);
                Assert.IsType<CashierHomePage>(phone.Page);
                phone.Run("back");
                phone.Run("tap BtnYes");
                phone.Until(() => phone.Page is MainTabPage);
            }
        }

        [Fact]
        public void Kyc_PicksAndDeletesEachImage_SubmitsTheForm()
        {
            using (var phone = OpenCashier())
            {
                phone.Run("tap lblDashboard");
                phone.Run("tap btnKYC");
                string pan = File(500), aadhaar = File(600);
                phone.Run("tap KYCDocument1");
                phone.Run("pick " + pan);
                phone.Run("tap delete1Image");
                // A deleted KYC image resets to the AddFiles placeholder, named without .png,
                // unlike the bank document's placeholder.
                Assert.Equal("AddFiles", ((FileImageSource)phone.Find<Image>("KYCDocument1").Source).File);
                phone.Run("tap KYCDocument1");
                phone.Run("pick " + pan);
                phone.Run("tap KYCDocument2");
                phone.Run("pick " + aadhaar);
                Assert.Equal(aadhaar, ((FileImageSource)phone.Find<Image>("KYCDocument2").Source).File);
                phone.Run("tap delete2Image");
                Assert.Equal("AddFiles", ((FileImageSource)phone.Find<Image>("KYCDocument2").Source).File);
                phone.Run("type lblPanNo ABCDE1234F");
                phone.Run("type lblAdharNo 123456789012");
                phone.Run("type txt_FirstName Player");
                phone.Run("type txt_LastName One");
                phone.Run("tap LblSubmitButton");
                // With the second image deleted, submit is refused even though every text field is
                // filled.
                Assert.Equal("Please select both documents.", Toast.LastShown);
                phone.Run("tap KYCDocument2");
                phone.Run("pick " + aadhaar);
                phone.Run("tap LblSubmitButton");
                // Once both images are in, the form is sent and its popup closes when the server
                // answers.
                phone.Until(() => PopupNavigation.Instance.PopupStack.Count == 0);
                var form = Account(phone, "player1@misaza.test").kyc;
                Assert.Equal("ABCDE1234F", form.pan);
                // The server keeps the PAN as typed and the second image's size, 600 bytes, as
                // File(600) wrote it.
                Assert.Equal(600, form.aadhaarImageBytes);
            }
        }

        [Fact]
        public void PayService_WrongSignature_IsRefused()
        {
            using (var phone = OpenCashier())
            using (var client = new WebClient())
            {
                client.Headers.Add("X-GP-USER", "player1@misaza.test");
                // WebClient throws WebException on an error status, so the pay service must refuse
                // a request whose X-GP-SIGN does not match.
                client.Headers.Add("X-GP-SIGN", "forged");
                Assert.Throws<WebException>(() => client.UploadString(phone.Server.BaseUrl + "/pay/service.ashx?action=GetDeghTransaferHistoryByPlayer", ""));
            }
        }
    }
}
