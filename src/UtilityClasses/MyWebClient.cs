using System.Net;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// The web client of the pay service; each request names the signed-in player.
    /// </summary>
    public class MyWebClient : WebClient
    {
        /// <summary>The pay service's folder under the web server.</summary>
        public static string PAY_URL = "pay/";

        public MyWebClient()
        {
            Headers.Add("X-GP-USER", App.objMainUserViewModel.UserEmail);
        }
    }
}
