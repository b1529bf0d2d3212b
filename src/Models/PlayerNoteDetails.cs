namespace MisaZa.Models
{
    /// <summary>
    /// A note kept on another player: seat colour, tag and mute.
    /// </summary>
    public class PlayerNoteDetails
    {
        public string PlayerColorCode { get; set; }
        public string PlayerTagText { get; set; }
        public bool IsMutePlayer { get; set; }
    }
}
