using Xamarin.Forms;

namespace MisaZa.NativeControls
{
    /// <summary>
    /// A list row that shows a ripple where it is touched (drawn by the platform renderer).
    /// </summary>
    public class RippleViewCell : ViewCell
    {
    }
}
