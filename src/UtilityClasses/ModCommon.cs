using MisaZa.Models;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;
using MisaZa.WebCall;
using Newtonsoft.Json.Linq;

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

        /// <summary>The version of this app.</summary>
        public static string CurrentVersion = "1.0.0";

        /// <summary>Whether the store has approved the iOS build, so the update can be offered there.</summary>
        public static bool IsIOSApproved;

        /// <summary>Where the Android package of the app is downloaded from, no trailing slash.</summary>
        public static string UpdateURL => BaseURL + "/app";

        /// <summary>The store page of the iOS app.</summary>
        public static string IOSDownloadLink => BaseURL + "/app/ios.asp";

        private static readonly Random random = new Random();

        /// <summary>
        /// Gives a random text of letters and digits, so that each session text differs.
        /// </summary>
        public static string GetRandomString()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            char[] text = new char[10];
            lock (random)
                for (int i = 0; i < text.Length; i++)
                    text[i] = chars[random.Next(chars.Length)];
            return new string(text);
        }

        /// <summary>
        /// Stops the app's own message subscriptions before the app closes.
        /// </summary>
        public static void UnsubscribeMessage()
        {
            try
            {
                MessagingCenter.Unsubscribe<App, bool>(App.CurrentApp, "ShowTableGameTable");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ModCommon-UnsubscribeMessage " + ex.Message);
            }
        }

        /// <summary>The running tournaments the "Tournaments" popup offers to open.</summary>
        public static ObservableCollection<RunningTourneyData> RunningTourneyList = new ObservableCollection<RunningTourneyData>();

        /// <summary>The player's open tables, as the server last told them.</summary>
        public static List<object> ActiveGameList = new List<object>();

        /// <summary>How many tables the player may have open at a time (the server tells it).</summary>
        public static int MaxTableOpenCount = 3;

        /// <summary>Whether the player plays for play money only.</summary>
        public static bool IsPlayMoneyUser;

        /// <summary>
        /// Shows the page that tells the game table is opening.
        /// </summary>
        public static Task ShowGamePageLoading()
        {
            MessagingCenter.Send(App.CurrentApp, "AddGameLoadingPage");
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes every open popup.
        /// </summary>
        public static Task ClosePopupPage()
        {
            return PopupNavigation.Instance.PopAllAsync();
        }

        /// <summary>The start of the card images' names in the chosen face-card deck, e.g. "facecards1_card_" (then "ah", "td", ...).</summary>
        public static string FaceCardPrefix = "facecards1_card_";

        /// <summary>
        /// Applies the chosen face-card deck (SettingsImplementationChanges.CARDDECK) to the card images.
        /// </summary>
        public static void SetFaceCard()
        {
            try
            {
                FaceCardPrefix = SettingsImplementationChanges.CARDDECK + "_card_";
                TraceLog("Face cards: " + SettingsImplementationChanges.CARDDECK);
            }
            catch (Exception ex)
            {
                TraceLog("Error ModCommon-SetFaceCard " + ex.Message);
            }
        }

        /// <summary>
        /// Asks the server whether this version of the app must be updated before it can be used.
        /// </summary>
        public static async Task<bool> IsForceUpdateAvailable()
        {
            try
            {
                string answer = await WebServiceCall.GetDataFromAPI("ForceUpdate", new { Version = typeof(ModCommon).Assembly.GetName().Version.ToString() });
                return answer != "" && (bool)JObject.Parse(answer)["ForceUpdate"];
            }
            catch (Exception ex)
            {
                TraceLog("Error ModCommon-IsForceUpdateAvailable " + ex.Message);
                return false;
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
