using MisaZa.UtilityClasses;
using MisaZa.Views.Menu;
using System;
using Xamarin.Forms;

namespace MisaZa.Views.IPhone
{
    /// <summary>
    /// The menu of the lobbies for a play-money player. It has its header and a way to close.
    /// </summary>
    public class IPhoneMenuOption : ContentView
    {
        public event MenuClickedDelegate OnMenuClicked;

        public IPhoneMenuOption()
        {
            var close = new Image { Source = AnimationCLS.Icon_PopupPageClose, WidthRequest = 30, HeightRequest = 30, HorizontalOptions = LayoutOptions.End };
            var tap = new TapGestureRecognizer();
            tap.Tapped += OnCloseMenu;
            close.GestureRecognizers.Add(tap);
            Content = new StackLayout
            {
                BackgroundColor = Color.FromHex("#191919"),
                Padding = new Thickness(10),
                Children =
                {
                    new Label { Text = "MENU", TextColor = Color.White, FontSize = 16 },
                    close
                }
            };
        }

        /// <summary>
        /// Closes the menu.
        /// </summary>
        void OnCloseMenu(object sender, EventArgs e)
        {
            try
            {
                OnMenuClicked?.Invoke(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error IPhoneMenuOption-OnCloseMenu " + ex.Message);
            }
        }
    }
}
