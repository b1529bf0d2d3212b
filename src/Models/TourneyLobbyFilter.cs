namespace MisaZa.Models
{
    /// <summary>
    /// The request for one tournament's info.
    /// </summary>
    public class TourneyLobbyFilter
    {
        public string TourId { get; set; }
    }
}
