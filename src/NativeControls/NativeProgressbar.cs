/*
 * Progress bar driven by a count and its maximum instead of a fraction: a change to either one
 * recomputes Progress as their ratio.
 */
using Xamarin.Forms;

namespace MisaZa.NativeControls
{
    /// <summary>
    /// A bar filled to ProgressValue of MaxValue (a table's seats taken of its seats).
    /// </summary>
    public class NativeProgressbar : ProgressBar
    {
        /// <summary>
        /// Either value's change refills the bar, so they can be bound in any order. The defaults
        /// of 1 and 0 start the bar empty.
        /// </summary>
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(nameof(MaxValue), typeof(double), typeof(NativeProgressbar), 1d, propertyChanged: (b, o, n) => ((NativeProgressbar)b).Fill());
        public static readonly BindableProperty ProgressValueProperty = BindableProperty.Create(nameof(ProgressValue), typeof(double), typeof(NativeProgressbar), 0d, propertyChanged: (b, o, n) => ((NativeProgressbar)b).Fill());

        public double MaxValue { get => (double)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }
        public double ProgressValue { get => (double)GetValue(ProgressValueProperty); set => SetValue(ProgressValueProperty, value); }

        private void Fill()
        {
            // For example, 6 of 9 seats gives about 0.667. A MaxValue of 0 or below gives an empty
            // bar instead of a division by zero.
            Progress = MaxValue > 0 ? ProgressValue / MaxValue : 0;
        }
    }
}
