// Stand-in of the game's server: the cashier's state (wallets, transactions, pending cash-outs with their bank and
// document, saved banks, KYC).
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    public class CashierRow
    {
        public DateTime DATE;
        public double Amount;
        public string TYPE;
        public string REFERENCE;
    }

    public class PendingWithdraw
    {
        public string REFERENCE;
        public double Amount;
        public DateTime DATE;
        public string WalletID;
        public string BankName;
        public string IFSCCode;
        public string AccountName;
        public string AccountNumber;
        public byte[] BankDocument;
    }

    public class SavedBank
    {
        public string name;
        public string ifsc;
        public string holder;
        public string number;
    }

    public class KycForm
    {
        public string pan;
        public string aadhaar;
        public string firstName;
        public string lastName;
        public int panImageBytes;
        public int aadhaarImageBytes;
        public string status;
    }

    public class CashierSettings
    {
        public double ethUsdtPrice;
        public string gasPrice;
        public string adminWalletId;
        public double minWithdraw;
        public double withdrawFee;
        public double feeFreeWithdrawAbove;
        public double playMoneyRefill;
        public bool forceUpdate;
        public int nextReference;
        public List<string> gatewayNotes = new List<string>();
    }

    /// <summary>A player's cashier account, by e-mail in GameData.cashierAccounts.</summary>
    public class CashierAccount
    {
        public string walletId = "";
        public bool secureWithdrawals;
        public string accountType = "";
        public string agent = "";
        public int handsPlayed;
        public double chipsAtTables;
        public List<CashierRow> history = new List<CashierRow>();
        public PendingWithdraw pendingWithdraw;
        public List<SavedBank> banks = new List<SavedBank>();
        public KycForm kyc;
    }

    public partial class GameData
    {
        public CashierSettings cashier = new CashierSettings();
        public Dictionary<string, CashierAccount> cashierAccounts = new Dictionary<string, CashierAccount>(StringComparer.OrdinalIgnoreCase);
    }
}
