using Xamarin.Forms;

namespace MisaZa.NativeControls
{
    /// <summary>
    /// A player's picture, drawn round by the platform.
    /// </summary>
    public class NativeProfileImage : Image
    {
    }
}
