/*
 * A content view that holds bindable settings for two scale values, an image source and label
 * text, and forwards the touch completion of whichever element is wired to Handle_TouchCompleted
 * through its own Completed event. Pages can then subscribe on this view instead of on its inner
 * elements.
 */
using System;
using TouchEffect;
using Xamarin.Forms;

namespace MisaZa.Views.ActionButton
{
    public partial class SubmitImage : ContentView
    {
        /// <summary>
        /// Raised with the inner element's sender and arguments unchanged, so subscribers see that
        /// element, not this view, as the sender.
        /// </summary>
        public event TouchViewCompletedHandler Completed;

        /// <summary>
        /// Both scale properties default to 1, so a scale has no visible effect until one is set.
        /// </summary>
        public static readonly BindableProperty PressedScaleProperty =
            BindableProperty.Create(nameof(PressedScale), typeof(double), typeof(SubmitImage), 1d);
        public double PressedScale
        {
            get => (double)GetValue(PressedScaleProperty);
            set => SetValue(PressedScaleProperty, value);
        }
        public static readonly BindableProperty RegularScaleProperty =
            BindableProperty.Create(nameof(RegularScale), typeof(double), typeof(SubmitImage), 1d);
        public double RegularScale
        {
            get => (double)GetValue(RegularScaleProperty);
            set => SetValue(RegularScaleProperty, value);
        }
        public static readonly BindableProperty RegularSourceProperty =
            BindableProperty.Create(nameof(RegularSource), typeof(ImageSource), typeof(SubmitImage));
        public ImageSource RegularSource
        {
            get => (ImageSource)GetValue(RegularSourceProperty);
            set => SetValue(RegularSourceProperty, value);
        }
        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(nameof(LabelText), typeof(string), typeof(SubmitImage), string.Empty);
        public string LabelText
        {
            get => (string)GetValue(LabelTextProperty);
            set => SetValue(LabelTextProperty, value);
        }

        public SubmitImage()
        {
            InitializeComponent();
        }

        private void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // With no subscribers the null-conditional call does nothing.
            Completed?.Invoke(sender, args);
        }
    }
}
