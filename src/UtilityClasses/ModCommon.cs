using System;
using System.Diagnostics;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    public static class ModCommon
    {
        /// <summary>The web server's address; the pages and the web API are under it.</summary>
        public static string BaseURL => Environment.GetEnvironmentVariable("MISAZA_BASE_URL") ?? "";

        /// <summary>The game server's socket address, "host:port".</summary>
        public static string SocketAddress => Environment.GetEnvironmentVariable("MISAZA_SOCKET") ?? "";

        /// <summary>The game table screen's control of the open tables.</summary>
        public static IMultiGameTable ImplemultiTable;

        /// <summary>Whether the game table page is on the screen.</summary>
        public static bool IsGameTableOpen;

        /// <summary>The app's version, as shown on the contact page.</summary>
        public static string CurrentVersion => typeof(ModCommon).Assembly.GetName().Version.ToString(3);

        /// <summary>Whether the signed-in user plays with play money (not real money).</summary>
        public static bool IsPlayMoneyUser;

        /// <summary>
        /// Drops the app's own message subscriptions before the app closes.
        /// </summary>
        public static void UnsubscribeMessage()
        {
            try
            {
                MessagingCenter.Unsubscribe<App, bool>(App.CurrentApp, "ShowTableGameTable");
            }
            catch (Exception ex)
            {
                TraceLog("Error ModCommon-UnsubscribeMessage " + ex.Message);
            }
        }

        /// <summary>
        /// Applies the chosen face-card deck (SettingsImplementationChanges.CARDDECK) to the card images.
        /// </summary>
        public static void SetFaceCard()
        {
            try
            {
                TraceLog("Face cards: " + SettingsImplementationChanges.CARDDECK);
            }
            catch (Exception ex)
            {
                TraceLog("Error ModCommon-SetFaceCard " + ex.Message);
            }
        }

        /// <summary>
        /// Writes an error or trace line to the log.
        /// </summary>
        public static void TraceLog(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message);
        }
    }
}
