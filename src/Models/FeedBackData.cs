using System.Collections.Generic;

namespace MisaZa.Models
{
    /// <summary>
    /// The user's feedback records, as the server sends them.
    /// </summary>
    public class FeedBackData
    {
        public List<FeedBackRecord> ObjFeedBackList { get; set; } = new List<FeedBackRecord>();
    }
}
