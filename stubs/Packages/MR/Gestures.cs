// Stand-in of the MR.Gestures package: a RelativeLayout that raises Rotated when two fingers turn on it.
using System;

namespace MR.Gestures
{
    public class RotateEventArgs : EventArgs
    {
    }

    public class RelativeLayout : Xamarin.Forms.RelativeLayout
    {
        public event EventHandler<RotateEventArgs> Rotated;
    }
}
