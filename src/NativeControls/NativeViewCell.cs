using Xamarin.Forms;

namespace MisaZa.NativeControls
{
    /// <summary>
    /// A list cell that the platform draws without the selection highlight.
    /// </summary>
    public class NativeViewCell : ViewCell
    {
    }
}
