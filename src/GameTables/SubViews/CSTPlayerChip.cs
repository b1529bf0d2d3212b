using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>A stack of chips with its amount: a seat's bet or a pot. It shows only while the amount is above 0.</summary>
    public class CSTPlayerChip : ContentView
    {
        public static readonly BindableProperty PlayerChipValueProperty = BindableProperty.Create(nameof(PlayerChipValue), typeof(double), typeof(CSTPlayerChip), 0d,
            propertyChanged: (b, o, n) => ((CSTPlayerChip)b).Show((double)n));
        public double PlayerChipValue
        {
            get { return (double)GetValue(PlayerChipValueProperty); }
            set { SetValue(PlayerChipValueProperty, value); }
        }

        double defaultX, defaultY;

        /// <summary>The resting place of the chips; setting it moves them there.</summary>
        public double DefaultX
        {
            get { return defaultX; }
            set { defaultX = value; TranslationX = value; }
        }

        public double DefaultY
        {
            get { return defaultY; }
            set { defaultY = value; TranslationY = value; }
        }

        readonly Label amount = new Label { TextColor = Color.White, FontSize = 12, HorizontalOptions = LayoutOptions.Center };

        public CSTPlayerChip()
        {
            IsVisible = false;
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.Center;
            Content = new StackLayout { Spacing = 0, Children = { new Image { Source = "chips", WidthRequest = 20, HeightRequest = 20 }, amount } };
        }

        void Show(double value)
        {
            amount.Text = value.ToString(CultureInfo.InvariantCulture);
            IsVisible = value > 0;
        }
    }
}
