// Stand-in for the TouchEffect package: the event types the pages use.
using Xamarin.Forms;

namespace TouchEffect.EventArgs
{
    public class TouchCompletedEventArgs : System.EventArgs
    {
        public TouchCompletedEventArgs(object parameter) => Parameter = parameter;
        public object Parameter { get; }
    }
}

namespace TouchEffect
{
    public delegate void TouchViewCompletedHandler(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args);
}
