using System;
using System.Diagnostics;
using System.Threading.Tasks;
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
