// Stand-in for the TouchEffect package: a touch view whose Completed fires when a finger lifts on it, scaled
// while pressed; and the event types the pages use.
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

    public class TouchView : ContentView
    {
        public static readonly BindableProperty RegularScaleProperty =
            BindableProperty.Create(nameof(RegularScale), typeof(double), typeof(TouchView), 1d, propertyChanged: (b, o, n) => ((TouchView)b).Scale = (double)n);
        public static readonly BindableProperty PressedScaleProperty =
            BindableProperty.Create(nameof(PressedScale), typeof(double), typeof(TouchView), 1d);

        public double RegularScale { get => (double)GetValue(RegularScaleProperty); set => SetValue(RegularScaleProperty, value); }
        public double PressedScale { get => (double)GetValue(PressedScaleProperty); set => SetValue(PressedScaleProperty, value); }

        public event TouchViewCompletedHandler Completed;

        /// <summary>A finger pressed and lifted: the view scales to PressedScale and back, then Completed fires.</summary>
        public void HandleTouch()
        {
            if (!IsEnabled) return;
            Scale = PressedScale;
            Scale = RegularScale;
            Completed?.Invoke(this, new TouchEffect.EventArgs.TouchCompletedEventArgs(null));
        }
    }
}

namespace TouchEffect.Effect
{
    /// <summary>The package's touch effect; the files name its namespace only (TouchView carries the touch here).</summary>
    public class TouchEff
    {
    }
}
