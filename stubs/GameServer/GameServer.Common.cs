// Stand-in of the game's server: the web pages of the common pages (policies, notifications, the player's account).
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        static string Html(string title, string body) =>
            "<html><body bgcolor=\"#040615\"><h1>" + WebUtility.HtmlEncode(title) + "</h1>" + body + "</body></html>";

        /// <summary>The page of GameData.webPages named by the path's file name ("APP/privacy.asp" and "privacy.asp" are one page).</summary>
        string WebPage(string path) =>
            Data.webPages.TryGetValue(System.IO.Path.GetFileNameWithoutExtension(path), out var text) ? Html(text.Split('\n')[0], "<p>" + WebUtility.HtmlEncode(string.Join(" ", text.Split('\n').Skip(1))) + "</p>") : null;

        [Http("app/AppNotification.asp")]
        string NotificationsPage(HttpListenerRequest r, string body) =>
            Html("Notifications", Data.notifications.Count == 0 ? "<p>No notifications.</p>"
                : string.Concat(Data.notifications.Select(n => "<h2>" + WebUtility.HtmlEncode(n.title) + "</h2><p>" + WebUtility.HtmlEncode(n.text) + "</p>")));

        /// <summary>The player's account page: sid is "email|password|skin|0|random", encrypted by the app.</summary>
        [Http("myaccount/setSession2.asp")]
        string AccountPage(HttpListenerRequest r, string body)
        {
            string[] sid;
            try { sid = DecryptSession(r.QueryString["sid"] ?? "").Split('|'); }
            catch (Exception) { return Html("My Account", "<p>The session is not valid.</p>"); }
            var player = sid.Length == 5 ? Data.FindByEmail(sid[0]) : null;
            if (player == null || player.password != sid[1])
                return Html("My Account", "<p>The session is not valid.</p>");
            return Html("My Account", "<p>" + WebUtility.HtmlEncode(player.email) + "</p><p>Player ID " + player.userId +
                "</p><p>Chips " + Num(player.chips) + "</p><p>Tournament chips " + Num(player.tourneyChips) + "</p><p>VIP points " + Num(player.vipChips) + "</p>");
        }

        /// <summary>Drops every client connection, as a network failure does.</summary>
        public void DropConnections()
        {
            lock (sessions)
                foreach (var s in sessions) s.Writer.Dispose();
        }

        /// <summary>Decrypts the app's session text: URL-safe Base64 of the IV and the AES-CBC cipher text.</summary>
        string DecryptSession(string sid)
        {
            string b64 = sid.Replace('-', '+').Replace('_', '/');
            byte[] all = Convert.FromBase64String(b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '='));
            using (var aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(Data.sessionKey));
                return Encoding.UTF8.GetString(aes.DecryptCbc(all.AsSpan(16), all.AsSpan(0, 16)));
            }
        }
    }
}
