/*
 * Holds a card back's name and image as a tickable theme row.
 */
namespace MisaZa.ViewModels.Profile
{
    /// <summary>A card back.</summary>
    public class BackCardItem : TickItem
    {
        public string BackCardName { get; set; }
        public string BackCardImage { get; set; }
    }
}
