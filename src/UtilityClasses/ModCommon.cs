using System;
using System.Diagnostics;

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

        /// <summary>Whether the signed-in user plays with play money only.</summary>
        public static bool IsPlayMoneyUser;

        /// <summary>
        /// Writes an error or trace line to the log.
        /// </summary>
        public static void TraceLog(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message);
        }
    }
}
