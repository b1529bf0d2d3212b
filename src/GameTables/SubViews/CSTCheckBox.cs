/*
 * A tappable check box: a horizontal row with a 25 by 25 image and a white label. A tap anywhere
 * on the view flips IsChecked, then raises OnCheckedChanged with CheckID and the new state. The
 * image follows IsChecked through the bindable property's change callback, so setting IsChecked
 * from code or XAML also swaps the picture. Only a tap raises OnCheckedChanged.
 */
using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>A check box with a text; a tap toggles it and raises OnCheckedChanged with its CheckID.</summary>
    public class CSTCheckBox : ContentView
    {
        public static readonly BindableProperty CheckIDProperty = BindableProperty.Create("CheckID", typeof(string), typeof(CSTCheckBox), "");
        public string CheckID
        {
            get { return (string)GetValue(CheckIDProperty); }
            set { SetValue(CheckIDProperty, value); }
        }

        /// <summary>
        /// The callback runs only when the value really changes. So the default false has to agree
        /// with the box image's starting source, which it does.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CSTCheckBox), false,
            propertyChanged: (b, o, n) => ((CSTCheckBox)b).box.Source = (bool)n ? "checkbox_checked" : "checkbox_unchecked");
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>
        /// Kept in the label itself rather than as a bindable property, so reading it returns
        /// whatever the label shows.
        /// </summary>
        public string CheckText
        {
            get { return text.Text; }
            set { text.Text = value; }
        }

        public event Action<string, bool> OnCheckedChanged;

        /// <summary>
        /// Field initializers run before the constructor, so both views exist when the constructor
        /// builds Content from them.
        /// </summary>
        readonly Image box = new Image { Source = "checkbox_unchecked", WidthRequest = 25, HeightRequest = 25 };
        readonly Label text = new Label { TextColor = Color.White, VerticalOptions = LayoutOptions.Center };

        public CSTCheckBox()
        {
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { box, text } };
            var tap = new TapGestureRecognizer();
            tap.Tapped += OnTapped;
            GestureRecognizers.Add(tap);
        }

        /// <summary>
        /// Toggles the box and tells the owner.
        /// </summary>
        void OnTapped(object sender, EventArgs e)
        {
            try
            {
                // The flip goes through IsChecked first, so the image is swapped before the owner
                // hears of it. For example, tapping an unchecked box reports (CheckID, true).
                IsChecked = !IsChecked;
                OnCheckedChanged?.Invoke(CheckID, IsChecked);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTCheckBox-OnTapped " + ex.Message);
            }
        }
    }
}
