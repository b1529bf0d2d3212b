// Stand-in of the game's server: the cashier's web API (wallets, ETH price, transfers, cash-outs, KYC), the admin
// wallet's QR image, the pay service (pay/service.ashx, checked by its X-GP-SIGN signature) and the play-money refill
// command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SkiaSharp;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        /// <summary>The player a cashier request names by its e-mail and password, or null.</summary>
        Player CashierCaller(JObject request)
        {
            var player = Data.FindByEmail((string)request["Email"] ?? "");
            return player != null && player.password == (string)request["Password"] ? player : null;
        }

        CashierAccount Account(Player player)
        {
            if (!Data.cashierAccounts.TryGetValue(player.email, out var account))
                Data.cashierAccounts[player.email] = account = new CashierAccount();
            return account;
        }

        string NextReference(string prefix) => prefix + Data.cashier.nextReference++;

        static string Reply(string status, string message, string reference = null, object conditions = null) =>
            JsonConvert.SerializeObject(new { STATUS = status, Message = message, REFERENCE = reference, Conditions = conditions });

        /// <summary>Runs a cashier request of a signed-up player; a wrong e-mail or password is refused.</summary>
        string AsPlayer(string body, Func<Player, JObject, string> answer)
        {
            var request = JObject.Parse(body);
            var player = CashierCaller(request);
            return player == null ? Reply("FAIL", "Wrong e-mail or password.") : answer(player, request);
        }

        /// <summary>Tells the player's open connection its new balance.</summary>
        void SendCredit(Player player)
        {
            lock (sessions)
                foreach (var s in sessions)
                    if (s.Player == player) s.Send(CreditLine(player));
        }

        [Http("api/CashierInfo")]
        string CashierInfo(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
        {
            var a = Account(p);
            return JsonConvert.SerializeObject(new { UserWalletID = a.walletId, AdminWalletID = Data.cashier.adminWalletId, SecureWithdrawals = a.secureWithdrawals, AccountType = a.accountType });
        });

        [Http("api/EthPrice")]
        string EthPrice(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) => JsonConvert.SerializeObject(new { USDT = Data.cashier.ethUsdtPrice }));

        [Http("api/GasPrice")]
        string GasPrice(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) => Reply("OK", Data.cashier.gasPrice));

        [Http("api/TransactionHistory")]
        string TransactionHistory(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
            JsonConvert.SerializeObject(Account(p).history.OrderByDescending(h => h.DATE)));

        [Http("api/PlayerTransfer")]
        string PlayerTransfer(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
        {
            string name = ((string)q["OpponentPlayerName"] ?? "").Trim();
            double chips = (double?)q["OpponentPlayerChips"] ?? 0;
            var to = Data.players.Find(x => x.userId == name || string.Equals(x.email, name, StringComparison.OrdinalIgnoreCase));
            string refused = to == null ? "Player not found. "
                : to == p ? "You cannot transfer chips to yourself. "
                : chips <= 0 ? "Please enter the chips to transfer. "
                : chips > p.chips ? "Insufficient chips. " : null;
            if (refused != null)
                return JsonConvert.SerializeObject(new { STATUS = refused, REFERENCE = "" });
            string reference = NextReference("TR");
            p.chips -= chips;
            to.chips += chips;
            var now = DateTime.UtcNow;
            string comments = (string)q["TransferComments"] ?? "";
            Account(p).history.Add(new CashierRow { DATE = now, Amount = chips, TYPE = "TRANSFER TO " + to.userId, REFERENCE = reference });
            Account(to).history.Add(new CashierRow { DATE = now, Amount = chips, TYPE = "TRANSFER FROM " + p.userId, REFERENCE = reference });
            SendCredit(to);
            return JsonConvert.SerializeObject(new { STATUS = "Successfull", REFERENCE = reference, Comments = comments });
        });

        [Http("api/CashoutETH")]
        string CashoutETH(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
        {
            var a = Account(p);
            var c = Data.cashier;
            double.TryParse((string)q["WithdrawAmount"] ?? "", NumberStyles.Float, CultureInfo.InvariantCulture, out double amount);
            if (string.IsNullOrEmpty(a.walletId)) return Reply("FAIL", "Please save your wallet address first.");
            if (a.pendingWithdraw != null) return Reply("FAIL", "You already have a pending withdraw request.");
            if (amount < c.minWithdraw) return Reply("FAIL", "The minimum withdraw is " + Num(c.minWithdraw) + ".");
            if (amount > p.chips) return Reply("FAIL", "Insufficient balance.");
            double fee = amount < c.feeFreeWithdrawAbove ? c.withdrawFee : 0;
            if (fee > 0 && (bool?)q["ForceCashout"] != true)
                return Reply("CONFIRM", "", null, new { Message = "A fee of " + Num(fee) + " applies to withdrawals under " + Num(c.feeFreeWithdrawAbove) + ".", Amount = amount, Fee = fee, NetAmount = amount - fee });
            string reference = NextReference("WD");
            p.chips -= amount;
            a.pendingWithdraw = new PendingWithdraw
            {
                REFERENCE = reference, Amount = amount, DATE = DateTime.UtcNow, WalletID = a.walletId, BankName = (string)q["BankName"],
                IFSCCode = (string)q["IFSCCode"], AccountName = (string)q["AccountName"], AccountNumber = (string)q["AccountNumber"],
                BankDocument = q["BankDocument"]?.ToObject<byte[]>()
            };
            a.history.Add(new CashierRow { DATE = DateTime.UtcNow, Amount = amount, TYPE = "WITHDRAW", REFERENCE = reference });
            return Reply("OK", "Withdraw request submitted with ReferenceId " + reference + ".", reference);
        });

        /// <summary>The admin wallet's QR image that the deposit tab shows: a blank placeholder.</summary>
        [Http("WalletIDScanCode.png")]
        byte[] WalletQrImage(HttpListenerRequest r, string body)
        {
            using (var bitmap = new SKBitmap(150, 150))
            {
                bitmap.Erase(SKColors.White);
                return bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
            }
        }

        [Http("api/PendingWithdraw")]
        string PendingWithdrawRequest(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) => JsonConvert.SerializeObject(Account(p).pendingWithdraw));

        [Http("api/CancelWithdraw")]
        string CancelWithdraw(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
        {
            var a = Account(p);
            if (a.pendingWithdraw == null || a.pendingWithdraw.REFERENCE != (string)q["REFERENCE"])
                return Reply("FAIL", "No such pending withdraw request.");
            p.chips += a.pendingWithdraw.Amount;
            a.history.Add(new CashierRow { DATE = DateTime.UtcNow, Amount = a.pendingWithdraw.Amount, TYPE = "WITHDRAW CANCELLED", REFERENCE = a.pendingWithdraw.REFERENCE });
            a.pendingWithdraw = null;
            return Reply("OK", "Withdraw request cancelled.");
        });

        [Http("api/SaveWalletAddress")]
        string SaveWalletAddress(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
        {
            string wallet = (string)q["UserWalletID"] ?? "";
            if (!Regex.IsMatch(wallet, "^0x[0-9a-fA-F]{40}$")) return Reply("FAIL", "Please enter valid wallet address.");
            if (Data.cashierAccounts.Any(e => e.Value.walletId == wallet && !string.Equals(e.Key, p.email, StringComparison.OrdinalIgnoreCase)))
                return Reply("FAIL", "This wallet address belongs to another player.");
            Account(p).walletId = wallet;
            return Reply("OK", "Wallet address saved.");
        });

        [Http("api/ChangeEmail")]
        string ChangeEmail(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
        {
            string email = ((string)q["NewEmail"] ?? "").Trim();
            if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) return Reply("FAIL", "Please enter a valid e-mail address.");
            if (string.Equals(email, p.email, StringComparison.OrdinalIgnoreCase)) return Reply("FAIL", "This is already your e-mail address.");
            if (Data.FindByEmail(email) != null) return Reply("FAIL", "This e-mail address is taken.");
            var account = Account(p);
            Data.cashierAccounts.Remove(p.email);
            Data.cashierAccounts[email] = account;
            p.email = email;
            p.emailVerified = false;
            return Reply("OK", "E-mail address changed.");
        });

        [Http("api/WithdrawAccountDetails")]
        string WithdrawAccountDetails(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
        {
            var bank = Account(p).banks.Find(b => b.name == (string)q["BankName"]);
            return JsonConvert.SerializeObject(bank == null || bank.holder == "" ? "" : bank.holder + "|" + bank.number);
        });

        [Http("api/SavedBanks")]
        string SavedBanks(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
            JsonConvert.SerializeObject(Account(p).banks.Select(b => new { MyBankName = b.name, BankID = b.ifsc })));

        [Http("api/Dashboard")]
        string Dashboard(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
        {
            var a = Account(p);
            return JsonConvert.SerializeObject(new
            {
                Cash = p.chips, Agent = a.agent, VIPPoints = p.vipChips, HandsPlayed = a.handsPlayed, IP = r.RemoteEndPoint.Address.ToString(),
                AvailCredit = p.chips, CreditAtTable = a.chipsAtTables, TotalCredit = p.chips + a.chipsAtTables
            });
        });

        [Http("api/PaymentGatewayNotes")]
        string PaymentGatewayNotes(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) => JsonConvert.SerializeObject(Data.cashier.gatewayNotes));

        [Http("api/UploadKYC")]
        string UploadKYC(HttpListenerRequest r, string body) => AsPlayer(body, (p, q) =>
        {
            string pan = ((string)q["PANCardNumber"] ?? "").Trim().ToUpperInvariant();
            string aadhaar = ((string)q["AdharCardNumber"] ?? "").Trim();
            if (!Regex.IsMatch(pan, "^[A-Z]{5}[0-9]{4}[A-Z]$")) return Reply("FAIL", "Invalid PAN card number.");
            if (!Regex.IsMatch(aadhaar, "^[0-9]{12}$")) return Reply("FAIL", "Invalid Aadhaar card number.");
            byte[] panImage, aadhaarImage;
            try
            {
                panImage = Convert.FromBase64String((string)q["PanImage"] ?? "");
                aadhaarImage = Convert.FromBase64String((string)q["AdharImage"] ?? "");
            }
            catch (FormatException) { return Reply("FAIL", "The documents could not be read."); }
            if (panImage.Length == 0 || aadhaarImage.Length == 0) return Reply("FAIL", "Please select both documents.");
            if (panImage.Length > 2 * 1024 * 1024 || aadhaarImage.Length > 2 * 1024 * 1024) return Reply("FAIL", "Please Select Document less than 2 MB");
            Account(p).kyc = new KycForm
            {
                pan = pan, aadhaar = aadhaar, firstName = (string)q["PlayerFirstName"], lastName = (string)q["PlayerLastName"],
                panImageBytes = panImage.Length, aadhaarImageBytes = aadhaarImage.Length, status = "PENDING"
            };
            return Reply("OK", "Your documents are submitted for verification.");
        });

        [Http("api/ForceUpdate")]
        string ForceUpdate(HttpListenerRequest r, string body) => JsonConvert.SerializeObject(new { ForceUpdate = Data.cashier.forceUpdate });

        /// <summary>The X-GP-SIGN signature the app makes: SHA-256 (hex) of version|data|key|e-mail|password.</summary>
        static string PaySignature(string data, Player player, int version = 2)
        {
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(version + "|" + data + "||" + player.email + "|" + player.password))).Replace("-", "").ToLowerInvariant();
        }

        [Http("pay/service.ashx")]
        string PayService(HttpListenerRequest r, string body)
        {
            var player = Data.FindByEmail(r.Headers["X-GP-USER"] ?? "");
            string action = r.QueryString["action"] ?? "";
            if (player == null || r.Headers["X-GP-SIGN"] != PaySignature("action=" + action, player))
                return null;
            switch (action)
            {
                case "GetDeghTransaferHistoryByPlayer":
                    return JsonConvert.SerializeObject(Account(player).history.OrderByDescending(h => h.DATE));
            }
            return null;
        }

        [Command("REFILLPLAYMONEY")]
        string RefillPlayMoney(Session s, string[] f)
        {
            if (s.Player == null || f.Length < 2 || !string.Equals(f[1], s.Player.email, StringComparison.OrdinalIgnoreCase)) return null;
            if (s.Player.chips < Data.cashier.playMoneyRefill)
                s.Player.chips = Data.cashier.playMoneyRefill;
            return null;
        }
    }
}
