namespace MisaZa.Models
{
    /// <summary>
    /// One feedback the user sent: its type and message.
    /// </summary>
    public class FeedBackRecord
    {
        public string FeedbackTypeDetail { get; set; }
        public string Message { get; set; }
    }
}
