/*
 * An image button: a Grid stacks a stretched image under a centred white label. Both are bound to
 * this view's own ImageSource, ButtonText and ActionFontSize properties, so setting those
 * properties restyles the button. A tap on an enabled button raises OnButtonClickClicked with
 * ButtonType and a value of 0. The bet-bar button inherits all of this unchanged.
 */
using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>
    /// An image with a text over it; a tap raises OnButtonClickClicked with the button's type.
    /// </summary>
    public class CSTCustomButton : ContentView
    {
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(CSTCustomButton), null);
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public static readonly BindableProperty ButtonTextProperty = BindableProperty.Create(nameof(ButtonText), typeof(string), typeof(CSTCustomButton), "");
        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        public static readonly BindableProperty ActionFontSizeProperty = BindableProperty.Create(nameof(ActionFontSize), typeof(double), typeof(CSTCustomButton), 14d);
        public double ActionFontSize
        {
            get { return (double)GetValue(ActionFontSizeProperty); }
            set { SetValue(ActionFontSizeProperty, value); }
        }

        /// <summary>
        /// A plain property, not bindable. It is read only when a tap arrives, so changing it later
        /// changes what the next tap reports.
        /// </summary>
        public string ButtonType { get; set; } = "";

        public event ButtonClickDelegate OnButtonClickClicked;

        public CSTCustomButton()
        {
            var image = new Image { Aspect = Aspect.Fill };
            // With source: this, the bindings follow this view's own properties whatever
            // BindingContext the button is given.
            image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageSource), source: this));
            var label = new Label { TextColor = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            label.SetBinding(Label.TextProperty, new Binding(nameof(ButtonText), source: this));
            label.SetBinding(Label.FontSizeProperty, new Binding(nameof(ActionFontSize), source: this));
            Content = new Grid { Children = { image, label } };
            var tap = new TapGestureRecognizer();
            tap.Tapped += OnTapped;
            GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// A disabled button takes no taps.
        /// </summary>
        void OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The value passed is always 0, so listeners must tell the buttons apart by
                // ButtonType alone.
                if (IsEnabled)
                    OnButtonClickClicked?.Invoke(ButtonType, 0);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTCustomButton-OnTapped " + ex.Message);
            }
        }
    }
}
