/*
 * Holds the cashier screens' state and talks to the server's cashier web API. Each property keeps
 * its value in one dictionary keyed by its own name and raises PropertyChanged on every set. Every
 * server call but one goes through Call, which adds the signed-in player's e-mail and password to
 * the request and turns the JSON answer into the wanted type. After a transfer, cash-out or
 * cancellation that the server accepts, "CREDITINFO\n" is sent through the main user's socket
 * client. A cash-out with conditions takes two rounds: the first raises ShowWithdrawConfirm, and
 * the second passes true to GetCashoutETH.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.WebCall;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MisaZa.ViewModels.Cashier
{
    /// <summary>
    /// The cashier's forms and its calls to the server's web API.
    /// </summary>
    public class CashierViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Carries the Conditions of a CONFIRM answer from GetCashoutETH to whoever shows them.
        /// </summary>
        public delegate void ShowWithdrawConfirmDelegate(WithdrawConditionsData ConfirmData);
        /// <summary>Raised when a cash-out needs the player to accept its conditions.</summary>
        public event ShowWithdrawConfirmDelegate ShowWithdrawConfirm;

        /// <summary>
        /// A bank of the bank-list popup, with the two radio images' opacities.
        /// </summary>
        public class AllBanks : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// MyBankName and BankID raise no change event, so a change to them after binding is
            /// not shown. Only the two opacities notify.
            /// </summary>
            public string MyBankName { get; set; }
            public string BankID { get; set; }
            private double _ImageOpacity1;
            public double ImageOpacity1 { get => _ImageOpacity1; set { _ImageOpacity1 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ImageOpacity1))); } }
            private double _ImageOpacity2;
            public double ImageOpacity2 { get => _ImageOpacity2; set { _ImageOpacity2 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ImageOpacity2))); } }
        }

        /// <summary>
        /// Backing store of every property below, keyed by property name. A name is added only once
        /// its property is first set.
        /// </summary>
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// CallerMemberName fills name with the calling property's name. A missing key returns
        /// initial without storing it, so a property reads its default until first set. The cast
        /// expects the type that the same property stored.
        /// </summary>
        T Get<T>(T initial = default, [CallerMemberName] string name = null) => values.TryGetValue(name, out var v) ? (T)v : initial;

        /// <summary>
        /// Stores and notifies on every set, even when the value is unchanged.
        /// </summary>
        void Set<T>(T value, [CallerMemberName] string name = null)
        {
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public bool ISGetContinousGasPrise { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// IsEnableWalletAddTbox, IsEnablePage and IsEnabledWithdrawtextbox read true until set.
        /// The other flags read false.
        /// </summary>
        public bool IsEnableWalletAddTbox { get => Get(true); set => Set(value); }
        public bool IsVisibleAdminWAddpnl { get => Get<bool>(); set => Set(value); }
        public bool IsVisibleAmountpnl { get => Get<bool>(); set => Set(value); }
        public bool IsVerifiedWallet { get => Get<bool>(); set => Set(value); }
        public bool IsEnablePage { get => Get(true); set => Set(value); }
        public bool IsEnabledWithdrawtextbox { get => Get(true); set => Set(value); }
        public bool IsAllowWithdraw { get => Get<bool>(); set => Set(value); }
        public bool IsShowWithdrawMsg { get => Get<bool>(); set => Set(value); }
        public bool IsShowLoadrPage { get => Get<bool>(); set => Set(value); }
        public bool IsPendingReqTransExists { get => Get<bool>(); set => Set(value); }
        public bool IsShowPendingWithdrawReqBtn { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// EthAmount reads "0" until set. The other strings here read null, except SavedBankName.
        /// </summary>
        public string EthAmount { get => Get("0"); set => Set(value); }
        public string AdminWalletID { get => Get<string>(); set => Set(value); }
        public string UserWalletID { get => Get<string>(); set => Set(value); }
        public string TabTitle { get => Get<string>(); set => Set(value); }
        public string WithdrawMsg { get => Get<string>(); set => Set(value); }
        public string OldEmailId { get => Get<string>(); set => Set(value); }
        public string PaymentGatewayType { get => Get<string>(); set => Set(value); }
        public string OpponentPlayerName { get => Get<string>(); set => Set(value); }
        public string TransferComments { get => Get<string>(); set => Set(value); }
        public string WalletIDScanCodeURL { get => Get<string>(); set => Set(value); }
        public string BankDocPathName { get => Get<string>(); set => Set(value); }
        public string SelectedBankName { get => Get<string>(); set => Set(value); }
        public string BankName { get => Get<string>(); set => Set(value); }
        public string AccountName { get => Get<string>(); set => Set(value); }
        public string AccountNumber { get => Get<string>(); set => Set(value); }
        public string IFSCCode { get => Get<string>(); set => Set(value); }
        public string BranchName { get => Get<string>(); set => Set(value); }
        public string UserCity { get => Get<string>(); set => Set(value); }
        public string AccountType { get => Get<string>(); set => Set(value); }
        public string ShowBankAddress { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Reads "Select Bank" until set. GetCashoutETH sends it only with a non-empty
        /// WithdrawIFSCCode.
        /// </summary>
        public string SavedBankName { get => Get("Select Bank"); set => Set(value); }
        public string WithdrawIFSCCode { get => Get<string>(); set => Set(value); }
        public string BankAccountNumber { get => Get<string>(); set => Set(value); }
        public string BankAccountName { get => Get<string>(); set => Set(value); }
        public string WithdrawAmount { get => Get<string>(); set => Set(value); }
        public string Password { get => Get<string>(); set => Set(value); }
        public string SavedAccountNumber { get => Get<string>(); set => Set(value); }
        public string WithdrawAcctNo { get => Get<string>(); set => Set(value); }
        public string GasPrice { get => Get<string>(); set => Set(value); }
        public string ReferenceId { get => Get<string>(); set => Set(value); }

        public string PANCardNumber { get => Get<string>(); set => Set(value); }
        public string AdharCardNumber { get => Get<string>(); set => Set(value); }
        public string PlayerFirstName { get => Get<string>(); set => Set(value); }
        public string PlayerLastName { get => Get<string>(); set => Set(value); }
        public string KYCNote { get => Get<string>(); set => Set(value); }

        public double USDTAmount { get => Get<double>(); set => Set(value); }
        public double AvailableCredit { get => Get<double>(); set => Set(value); }
        public double OpponentPlayerChips { get => Get<double>(); set => Set(value); }
        public int BankIndex { get => Get<int>(); set => Set(value); }
        public object SelectedBank { get => Get<object>(); set => Set(value); }
        /// <summary>
        /// The string default becomes a file image through ImageSource's implicit conversion from
        /// string.
        /// </summary>
        public ImageSource BankDocImg { get => Get<ImageSource>("AddFiles.png"); set => Set(value); }
        public byte[] BankDocImageArray { get => Get<byte[]>(); set => Set(value); }
        /// <summary>
        /// Get does not store its initial value, so each read before the first set builds a new,
        /// empty CryptoPrice.
        /// </summary>
        public CryptoPrice ObjCryptoPrice { get => Get(new CryptoPrice()); set => Set(value); }
        public PendingWithdrawTrans ObjPendingWithdrawTrans { get => Get<PendingWithdrawTrans>(); set => Set(value); }
        public ObservableCollection<AllBanks> WithdrawSavedBankList { get => Get<ObservableCollection<AllBanks>>(); set => Set(value); }

        /// <summary>
        /// Posts a request of the signed-in player to the cashier's web API and reads the answer.
        /// </summary>
        async Task<T> Call<T>(string api, object request = null)
        {
            var user = App.objMainUserViewModel;
            // The request goes to JSON and back to give a field dictionary keyed by its property
            // names; for example, new { UserWalletID } gives the one key "UserWalletID". No
            // request gives an empty dictionary.
            var fields = request == null ? new Dictionary<string, object>() : JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(request));
            // Set last, so these overwrite any Email or Password field the request had.
            fields["Email"] = user.UserEmail;
            fields["Password"] = user.Password;
            string answer = await WebServiceCall.GetDataFromAPI(api, fields);
            // An empty or null answer gives default, which the callers below test as null. Answer
            // JSON that does not fit T throws to the caller.
            return string.IsNullOrEmpty(answer) ? default : JsonConvert.DeserializeObject<T>(answer);
        }

        /// <summary>
        /// Loads the player's wallets and withdrawal state from the server.
        /// </summary>
        public async Task GetCashierInfo()
        {
            try
            {
                var info = await Call<CashierInfo>("CashierInfo");
                // No answer leaves the wallets and GameUtils settings as they were.
                if (info == null)
                    return;
                // A missing wallet is stored as the text "NOT FOUND", not as null or empty.
                App.objMainUserViewModel.UserWalletID = string.IsNullOrEmpty(info.UserWalletID) ? "NOT FOUND" : info.UserWalletID;
                App.objMainUserViewModel.AdminWalletID = info.AdminWalletID;
                // These two go to static GameUtils members, shared beyond this view model.
                GameUtils.SecureWithdrawals = info.SecureWithdrawals;
                GameUtils.Type = info.AccountType;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-GetCashierInfo " + ex.Message);
            }
        }

        /// <summary>
        /// Gets the price of one ETH in USDT.
        /// </summary>
        public async Task GetEthirumPrice()
        {
            try
            {
                // No answer keeps the current price. Before the first set, that is a fresh empty
                // CryptoPrice, which then gets stored.
                ObjCryptoPrice = await Call<CryptoPrice>("EthPrice") ?? ObjCryptoPrice;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-GetEthirumPrice " + ex.Message);
            }
        }

        /// <summary>
        /// Gets the gas price a cash-out costs now.
        /// </summary>
        public async Task GetGasValuePrice()
        {
            try
            {
                var reply = await Call<CashierReply>("GasPrice");
                // GasPrice comes from the reply's Message and stays as it was when there is no
                // answer.
                if (reply != null)
                    GasPrice = reply.Message;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-GetGasValuePrice " + ex.Message);
            }
        }

        /// <summary>
        /// Gets the player's transactions, newest first; null when there are none.
        /// </summary>
        public async Task<List<TransferHistoryList>> ShowTransactionHistory()
        {
            try
            {
                var list = await Call<List<TransferHistoryList>>("TransactionHistory");
                // No answer, an empty list and an error all give null, so callers need only one
                // null test.
                return list == null || list.Count == 0 ? null : list;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-ShowTransactionHistory " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Sends chips to another player; the server answers with the status and the reference.
        /// </summary>
        public async Task<BankTransaction> SubmitPlayerToPlayerTransfer()
        {
            // There is no try here, so a failed call or an answer that does not fit throws to the
            // caller. The anonymous fields take the property names, with OpponentPlayerChips sent
            // as a number.
            var reply = await Call<BankTransaction>("PlayerTransfer", new { OpponentPlayerName, OpponentPlayerChips, TransferComments });
            // Only the exact status "Successfull" asks the socket for the credit info again. Any
            // other reply is just returned.
            if (reply != null && reply.STATUS == "Successfull")
                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
            return reply;
        }

        /// <summary>
        /// Asks the server to pay the amount out to the player's wallet, with the bank chosen (its IFSC, the holder
        /// and the number) and the bank document. A cash-out with conditions is only made once the player has
        /// accepted them (ForcceCashout).
        /// </summary>
        public async Task GetCashoutETH(bool ForcceCashout = false)
        {
            try
            {
                // The finally below clears the loader on every path, including the early returns.
                IsShowLoadrPage = true;
                // BankName goes as "" when WithdrawIFSCCode is empty, so the "Select Bank" default
                // goes out only alongside an IFSC code. Json.NET writes the document's byte array
                // as base64 text.
                var reply = await Call<CashierReply>("CashoutETH", new
                {
                    UserWalletID, WithdrawAmount, GasPrice, ForceCashout = ForcceCashout,
                    BankName = string.IsNullOrEmpty(WithdrawIFSCCode) ? "" : SavedBankName, IFSCCode = WithdrawIFSCCode,
                    AccountName = BankAccountName, AccountNumber = BankAccountNumber, BankDocument = BankDocImageArray
                });
                // No answer shows no message. The finally still hides the loader.
                if (reply == null)
                    return;
                // A CONFIRM reply with conditions stops here with no message. A CONFIRM without
                // conditions falls through and shows its Message like any other status.
                if (reply.STATUS == "CONFIRM" && reply.Conditions != null)
                {
                    ShowWithdrawConfirm?.Invoke(reply.Conditions);
                    return;
                }
                WithdrawMsg = reply.Message;
                IsShowWithdrawMsg = true;
                if (reply.STATUS == "OK")
                {
                    // The local credit drops by the amount parsed in invariant culture before the
                    // field is cleared; for example, 1000 minus "150.5" gives 849.5. An amount
                    // that does not parse throws here after the message is shown, and the catch
                    // logs it.
                    AvailableCredit -= double.Parse(WithdrawAmount, CultureInfo.InvariantCulture);
                    WithdrawAmount = "";
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
                    // Awaited so that IsPendingReqTransExists is fresh when it is copied to the
                    // button flag.
                    await GetPendingWithdrawRequest();
                    IsShowPendingWithdrawReqBtn = IsPendingReqTransExists;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-GetCashoutETH " + ex.Message);
            }
            finally
            {
                IsShowLoadrPage = false;
            }
        }

        /// <summary>
        /// Gets the player's cash-out that is not paid yet, if any.
        /// </summary>
        public async Task GetPendingWithdrawRequest()
        {
            try
            {
                ObjPendingWithdrawTrans = await Call<PendingWithdrawTrans>("PendingWithdraw");
                // A null answer clears both. On an error both keep their old values.
                IsPendingReqTransExists = ObjPendingWithdrawTrans != null;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-GetPendingWithdrawRequest " + ex.Message);
            }
        }

        /// <summary>
        /// Cancels the player's pending cash-out; the server gives the chips back.
        /// </summary>
        public async Task<CashierReply> CancelWithdrawRequest(string reference)
        {
            // Not wrapped in try, so errors reach the caller, who gets the reply to show.
            var reply = await Call<CashierReply>("CancelWithdraw", new { REFERENCE = reference });
            if (reply != null && reply.STATUS == "OK")
                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
            return reply;
        }

        /// <summary>
        /// Saves the wallet address as the player's; then the address is locked and the amount can be entered.
        /// </summary>
        public async Task GetSaveMyWalletAddress()
        {
            try
            {
                var reply = await Call<CashierReply>("SaveWalletAddress", new { UserWalletID });
                if (reply == null)
                    return;
                CustomToast.ShortMessage(reply.Message);
                // Only an OK copies the wallet to the main user, locks the address box and opens
                // the amount panel. The toast shows for every answer.
                if (reply.STATUS == "OK")
                {
                    App.objMainUserViewModel.UserWalletID = UserWalletID;
                    IsVisibleAmountpnl = true;
                    IsEnableWalletAddTbox = false;
                    IsVerifiedWallet = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-GetSaveMyWalletAddress " + ex.Message);
            }
        }

        /// <summary>
        /// Changes the player's e-mail address to the one typed in OldEmailId.
        /// </summary>
        public async Task ChangeEmailAddress()
        {
            try
            {
                var reply = await Call<CashierReply>("ChangeEmail", new { NewEmail = OldEmailId });
                if (reply == null)
                    return;
                CustomToast.ShortMessage(reply.Message);
                if (reply.STATUS == "OK")
                {
                    // The main user's e-mail changes only on OK, so later Call requests and new
                    // MyWebClient instances use the new address. Verification starts over.
                    App.objMainUserViewModel.UserEmail = OldEmailId;
                    App.objMainUserViewModel.IsEmailVerified = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-ChangeEmailAddress " + ex.Message);
            }
        }

        /// <summary>
        /// Gets the reference of the player's last transaction.
        /// </summary>
        public async Task GetRefrenceId()
        {
            try
            {
                // No answer sets ReferenceId to null.
                ReferenceId = (await Call<CashierReply>("ReferenceId"))?.REFERENCE;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-GetRefrenceId " + ex.Message);
            }
        }

        /// <summary>
        /// Whether the text is an Ethereum address: 0x and 40 hexadecimal digits.
        /// </summary>
        public bool IsEthereumAddressValid(string address)
        {
            // The match is anchored and 42 characters long in all. Letter case is not checked, so
            // lower, upper and mixed case all pass.
            return !string.IsNullOrEmpty(address) && Regex.IsMatch(address, "^0x[0-9a-fA-F]{40}$");
        }

        /// <summary>
        /// Gets the holder and number of the player's account at the bank, as the JSON string "holder|number".
        /// </summary>
        public async Task<string> GetPlayerWithdrawAccountDetials(string bankName)
        {
            var user = App.objMainUserViewModel;
            // Bypasses Call: the fields are passed as written here, and the answer comes back as
            // raw text without deserializing. Errors reach the caller.
            return await WebServiceCall.GetDataFromAPI("WithdrawAccountDetails", new { Email = user.UserEmail, user.Password, BankName = bankName });
        }

        /// <summary>
        /// Gets the banks the player has saved for cash-outs.
        /// </summary>
        public async Task<List<AllBanks>> GetSavedBanks()
        {
            // No answer gives an empty list. Errors reach the caller.
            return await Call<List<AllBanks>>("SavedBanks") ?? new List<AllBanks>();
        }

        /// <summary>
        /// Gets the dashboard's figures.
        /// </summary>
        public async Task<DashboardData> GetDashboard()
        {
            // Null when the answer is empty. Errors reach the caller.
            return await Call<DashboardData>("Dashboard");
        }

        /// <summary>
        /// Gets the notes of the payment gateway.
        /// </summary>
        public async Task<List<string>> GetPaymentGatewayNotes()
        {
            // No answer gives an empty list. Errors reach the caller.
            return await Call<List<string>>("PaymentGatewayNotes") ?? new List<string>();
        }

        /// <summary>
        /// Sends the KYC form and the two card images; the server's answer becomes the note.
        /// </summary>
        public async Task<bool> UploadKYCDocument(byte[] panImage, byte[] adharImage)
        {
            try
            {
                // Cleared by the finally on every path.
                IsShowLoadrPage = true;
                // Each image goes as base64 text, or as null when none was given.
                var reply = await Call<CashierReply>("UploadKYC", new
                {
                    PANCardNumber,
                    AdharCardNumber,
                    PlayerFirstName,
                    PlayerLastName,
                    PanImage = panImage == null ? null : Convert.ToBase64String(panImage),
                    AdharImage = adharImage == null ? null : Convert.ToBase64String(adharImage)
                });
                // No answer returns false and keeps the old KYCNote.
                if (reply == null)
                    return false;
                // The note is set from every answer, accepted or not. Only OK returns true.
                KYCNote = reply.Message;
                return reply.STATUS == "OK";
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CashierViewModel-UploadKYCDocument " + ex.Message);
                return false;
            }
            finally
            {
                IsShowLoadrPage = false;
            }
        }
    }
}
