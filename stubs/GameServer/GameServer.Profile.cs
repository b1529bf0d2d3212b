// The profile area's web API: the user's feedback records and career sessions.
using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        [Http("api/FeedBackList")]
        string FeedBackList(HttpListenerRequest r, string body)
        {
            string email = (string)JObject.Parse(body)["UserEmail"];
            var rows = Data.feedbacks.Where(f => Same(f.email, email))
                .Select(f => new JObject { ["FeedbackTypeDetail"] = f.type, ["Message"] = f.message });
            return new JObject { ["ObjFeedBackList"] = new JArray(rows) }.ToString();
        }

        [Http("api/CareerSessions")]
        string CareerSessions(HttpListenerRequest r, string body)
        {
            var request = JObject.Parse(body);
            string email = (string)request["UserEmail"], gameType = (string)request["GameType"];
            var rows = Data.careerSessions.Where(s => Same(s.email, email) && s.gameType == gameType).OrderByDescending(s => s.startDate)
                .Select(s => new JObject { ["StartDate"] = s.startDate, ["Sessionid"] = s.sessionId, ["HandsCount"] = s.hands, ["Balance"] = s.balance });
            return new JArray(rows).ToString();
        }
    }
}
