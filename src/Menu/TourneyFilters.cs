/*
 * Builds the tournament lobby's filter panel in code: a RESET label above the icon legend. Tapping
 * RESET raises ItemClicked_Reset, and the owning page handles it; the panel itself holds no filter
 * state.
 */
using LanmeRen.Views.Lobby;
using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;

namespace MisaZa.Views.Menu
{
    /// <summary>
    /// The filter panel of the tournament lobby: a reset of the filters and the legend of the lobby's icons.
    /// </summary>
    public class TourneyFilters : ContentView
    {
        public event EventHandler ItemClicked_Reset;

        private Label lblFilterReset;

        public TourneyFilters()
        {
            lblFilterReset = new Label { Text = "RESET", TextColor = Color.FromHex("#ECC74C"), FontSize = 15, HorizontalOptions = LayoutOptions.End };
            var tap = new TapGestureRecognizer();
            tap.Tapped += OnResetTapped;
            lblFilterReset.GestureRecognizers.Add(tap);
            // A name scope is set on this view and the label is registered in it as
            // lblFilterReset, so FindByName on this view can return the label.
            Xamarin.Forms.Internals.INameScope nameScope = new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("lblFilterReset", lblFilterReset);
            Content = new StackLayout
            {
                BackgroundColor = Color.FromHex("#191919"),
                Padding = new Thickness(5),
                Children = { lblFilterReset, new infoLegendicons() }
            };
        }

        /// <summary>
        /// Resets the lobby's filters.
        /// </summary>
        void OnResetTapped(object sender, EventArgs e)
        {
            try
            {
                // An exception from a handler is logged, not thrown.
                ItemClicked_Reset?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyFilters-OnResetTapped " + ex.Message);
            }
        }
    }
}
