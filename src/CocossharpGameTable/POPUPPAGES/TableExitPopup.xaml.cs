/*
 * Shows a confirmation popup for leaving a game table. OnAppearing picks the message from
 * IsInGame, so callers set that flag before the popup is shown. The exit button raises
 * PopupCommand with a one-element array holding "EXITTABLE", then raises PopupClose, then pops the
 * top popup. The cancel and close buttons only raise PopupClose and pop. Disposal follows the
 * standard pattern, with a flag so that repeated calls do nothing.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using TouchEffect.EventArgs;
using Rg.Plugins.Popup.Services;
using MisaZa.UtilityClasses;
using System.Runtime.InteropServices;


namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TableExitPopup : PopupPage, IDisposable
    {
        /// <summary>
        /// Cleared to false when the popup disappears.
        /// </summary>
        public bool IsPageOpen = false;
        /// <summary>
        /// Read only in OnAppearing, so a change takes effect the next time the popup appears.
        /// </summary>
        public bool IsInGame = false;


        public delegate void PopupCloseDelegate();
        public event PopupCloseDelegate PopupClose;

        /// <summary>
        /// The exit button passes a single-element array containing "EXITTABLE".
        /// </summary>
        public delegate void PopupCommandDelegate(string[] Status);
        public event PopupCommandDelegate PopupCommand;

        public TableExitPopup()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The in-game text adds a warning that a hand is in progress.
            if(!IsInGame)
                TableExitMessage.Text = "Are you sure want to leave the table.";
            else
                TableExitMessage.Text = "You are in the middle of a hand.\n Are you sure want to leave the table.";

        }
        void OnBtnExit(Xamarin.Forms.VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // PopupCommand is raised before PopupClose, so subscribers get the exit command
                // before the close notice.
                if (PopupCommand != null)
                    PopupCommand?.Invoke(new string[] { "EXITTABLE" });

                if (PopupClose != null)
                    PopupClose?.Invoke();

                // The popup is popped only when the popup stack is not empty.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true); 
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failing subscriber or pop never escapes
                // the touch handler.
                ModCommon.TraceLog("Error TableExitPopup OnBtnExit " + ex.Message + ex.StackTrace);
            }

        }
        void OnBtnCancel(Xamarin.Forms.VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                if (PopupClose != null)
                    PopupClose?.Invoke();

                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableExitPopup OnBtnCancel " + ex.Message + ex.StackTrace);
            }
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (PopupClose != null)
                    PopupClose?.Invoke();

                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableExitPopup OnBtnClosePopup " + ex.Message + ex.StackTrace);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false reports the back press as not handled by this page.
            return false;
        }




        /// <summary>
        /// The finalizer calls the public Dispose, which also suppresses further finalization.
        /// </summary>
        ~TableExitPopup()
        {
            Dispose();
        }

        private bool disposed;
        /// <summary>
        /// Wraps IntPtr.Zero with ownsHandle false, so disposing it releases no operating-system
        /// handle.
        /// </summary>
        System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a second Dispose call return at once.
            if (disposed)
            {
                return;
            }

            // The managed handle is released only on the explicit path, not from the finalizer.
            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
    }
}
