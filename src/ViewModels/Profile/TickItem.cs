/*
 * Gives each selectable row two int opacity flags, which the view models set to 0 or 1. Each flag
 * raises PropertyChanged under its own name when set, so a bound row redraws without its list
 * being rebuilt.
 */
using System.ComponentModel;

namespace MisaZa.ViewModels.Profile
{
    /// <summary>A row that can be ticked; ImageOpacity2 = 1 shows the tick.</summary>
    public class TickItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private int _ImageOpacity1;
        public int ImageOpacity1 { get => _ImageOpacity1; set { _ImageOpacity1 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ImageOpacity1))); } }
        private int _ImageOpacity2;
        public int ImageOpacity2 { get => _ImageOpacity2; set { _ImageOpacity2 = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ImageOpacity2))); } }
    }
}
