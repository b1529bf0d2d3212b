/*
 * Holds a face-card deck's name and image as a tickable theme row.
 */
namespace MisaZa.ViewModels.Profile
{
    /// <summary>A face-card deck.</summary>
    public class FaceCardItem : TickItem
    {
        public string CardName { get; set; }
        public string CardImage { get; set; }
    }
}
