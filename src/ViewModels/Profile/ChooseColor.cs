/*
 * Holds one chat colour swatch's hex value and its position as a tickable row.
 */
namespace MisaZa.ViewModels.Profile
{
    /// <summary>A colour swatch ("#RRGGBB").</summary>
    public class ChooseColor : TickItem
    {
        public string SoundID { get; set; }
        public string BackColor { get; set; }
    }
}
