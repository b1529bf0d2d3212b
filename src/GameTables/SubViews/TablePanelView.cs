/*
 * A panel header that starts hidden: a stretched header image, the centred header text given to
 * the constructor, and a close icon at the right end, all in one Grid. Tapping the icon hides the
 * whole panel. Showing it again is up to the holder, by setting IsVisible.
 */
using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>A table panel whose content the app does not hold: its header with its name and a close icon.</summary>
    public class TablePanelView : ContentView
    {
        /// <summary>
        /// A public field, so a holder can attach its own gestures to the icon. Those run in
        /// addition to the hide attached in the constructor.
        /// </summary>
        public Image ImgClosePanel;

        public TablePanelView(string Header)
        {
            IsVisible = false;
            ImgClosePanel = new Image { Source = AnimationCLS.Icon_PopupPageClose, WidthRequest = 35, HeightRequest = 35, HorizontalOptions = LayoutOptions.End };
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => ClosePanel();
            ImgClosePanel.GestureRecognizers.Add(tap);
            // The children share one Grid cell, so the label and the icon are drawn over the
            // header image in the order listed.
            Content = new Grid
            {
                Children =
                {
                    new Image { Source = AnimationCLS.Icon_PopupHeader, Aspect = Aspect.Fill },
                    new Label { Text = Header, TextColor = Color.FromHex("#B9B9B9"), FontSize = 20, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center },
                    ImgClosePanel
                }
            };
        }

        /// <summary>
        /// Hides the panel.
        /// </summary>
        public void ClosePanel()
        {
            try
            {
                IsVisible = false;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TablePanelView-ClosePanel " + ex.Message);
            }
        }
    }
}
