namespace MisaZa.ViewModels
{
    /// <summary>
    /// One row of the hand replayer's list.
    /// </summary>
    public class HandVisualizerItem
    {
        public int HandId { get; set; }
        public string IsWonSrc { get; set; }
        public string V_HHCards { get; set; }
        public string IconHHCards { get; set; }
        public string BoardCardsSausageLink { get; set; }
        public double V_TotalPotAmount { get; set; }
    }
}
