/*
 * Confirmation popup for closing a game table. Pressing OK raises PopupCommand with the single
 * argument "CLOSETABLE", then hides the view. Both steps catch and log their exceptions instead of
 * passing them to the caller.
 */
using System;
using System.Diagnostics;
using MisaZa.Views.ActionButton;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloseGameTableView : ContentView
    {
        /// <summary>
        /// Raised with a one-element string array. The invoke is null-conditional, so having no
        /// subscribers is fine.
        /// </summary>
        public event CocossharpGameTable.POPUPPAGES.PopupCommandDelegate PopupCommand;
        public CloseGameTableView()
        {
            InitializeComponent();
        }

        void OnBtnOK(object sender, EventArgs args)
        {
            try
            {
                // Raising the event comes before hiding, so handlers still see the view as
                // visible. If a handler throws, ClosePopup is skipped and only the log records it.
                PopupCommand?.Invoke(new string[] { "CLOSETABLE" });
                ClosePopup();
            }

            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error CloseGameTableView OnBtnClosePopup " + ex.Message + ex.StackTrace);
            }
        }

        public void ClosePopup()
        {
            try
            {
                // A one-millisecond animation whose callback sets IsVisible to false, rather than
                // a direct assignment.
                this.Animate("HIDECLOSEGAMETABLEVIEW", new Animation((v) =>
                {
                    this.IsVisible = false;
                }, 0, 1), 1, 1, Easing.Linear);
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error CloseGameTableView-ClosePopup " + ex.Message);
            }
        }

    }
}
