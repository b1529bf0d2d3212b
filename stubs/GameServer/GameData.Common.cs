// Stand-in of the game's server: the state of the common pages (the app's release, the web pages, notifications).
using System.Collections.Generic;

namespace GameServerStandIn
{
    /// <summary>The newest release of the app, and whether the game is under maintenance.</summary>
    public class AppRelease
    {
        public string latestVersion = "1.0.0";
        public bool maintenance;
    }

    /// <summary>A notice shown on the notifications page.</summary>
    public class AppNotification
    {
        public string title;
        public string text;
    }

    public partial class GameData
    {
        public AppRelease appRelease = new AppRelease();
        /// <summary>The key the app's session text (MyAccount) is encrypted with.</summary>
        public string sessionKey;
        /// <summary>The text of each page served under the base address, by the file name of its path ("privacy" for "APP/privacy.asp").</summary>
        public Dictionary<string, string> webPages = new Dictionary<string, string>();
        public List<AppNotification> notifications = new List<AppNotification>();
    }
}
