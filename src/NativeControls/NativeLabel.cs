using Xamarin.Forms;

namespace MisaZa.NativeControls
{
    /// <summary>
    /// A label that the platform draws with the app's font.
    /// </summary>
    public class NativeLabel : Label
    {
    }
}
