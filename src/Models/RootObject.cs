namespace MisaZa.Models
{
    /// <summary>
    /// The pay service's token answer.
    /// </summary>
    public class RootObject
    {
        public string access_token { get; set; }
    }
}
