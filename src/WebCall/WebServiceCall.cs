using MisaZa.UtilityClasses;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace MisaZa.WebCall
{
    public static class WebServiceCall
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// Posts the request as JSON to the web API and gives back the answer's body ("" when the call fails).
        /// </summary>
        public static async Task<string> GetDataFromAPI(string api, object request)
        {
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                var response = await client.PostAsync(ModCommon.BaseURL + "/api/" + api, content);
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WebServiceCall-GetDataFromAPI " + ex.Message);
                return "";
            }
        }
    }
}
