/*
 * Holds a table design's key, image and caption as a tickable theme row.
 */
namespace MisaZa.ViewModels.Profile
{
    /// <summary>A table design.</summary>
    public class TableItem : TickItem
    {
        public string TableName { get; set; }
        public string TableImage { get; set; }
        public string TableDisplayName { get; set; }
    }
}
