using System;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>
    /// A tick box with a text; a tap toggles it and raises OnCheckedChanged with its CheckID.
    /// </summary>
    public class CSTCheckBox : ContentView
    {
        public static readonly BindableProperty CheckIDProperty = BindableProperty.Create(nameof(CheckID), typeof(string), typeof(CSTCheckBox), "");
        public string CheckID { get => (string)GetValue(CheckIDProperty); set => SetValue(CheckIDProperty, value); }

        public event Action<string, bool> OnCheckedChanged;

        readonly Image tick = new Image { Source = "CheckBoxOff", WidthRequest = 20, HeightRequest = 20 };
        readonly Label text = new Label { TextColor = Color.White, VerticalOptions = LayoutOptions.Center };
        bool isChecked;

        public CSTCheckBox()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                IsChecked = !IsChecked;
                OnCheckedChanged?.Invoke(CheckID, IsChecked);
            };
            GestureRecognizers.Add(tap);
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { tick, text } };
        }

        public string CheckText { get => text.Text; set => text.Text = value; }

        public bool IsChecked
        {
            get => isChecked;
            set { isChecked = value; tick.Source = value ? "CheckBoxOn" : "CheckBoxOff"; }
        }
    }
}
