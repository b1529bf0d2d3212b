/*
 * A confirmation popup for quitting the app. Yes logs the user out, unsubscribes messages, closes
 * the socket and then asks a platform service to close the application. No and the close handler
 * pop the top popup instead. Each step logs its exceptions rather than letting them escape.
 */
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using TouchEffect;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CommanPages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloseApplicationPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        /// <summary>
        /// Reset to false when the page disappears.
        /// </summary>
        public bool IsPageOpen = false;
        
        private async void OnBtnYes(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Yes stays disabled while the logout is awaited, so it cannot start a second
                // shutdown.
                DisableButton(true);
                // A failure in any logout step is only logged, so the application is still closed
                // afterwards.
                try
                {
                    // Log user out
                    await App.objMainUserViewModel.SendLogout();
                    // Unsubscribe messages
                    MisaZa.UtilityClasses.ModCommon.UnsubscribeMessage();
                    // Close socket connection
                    App.objMainUserViewModel.CloseSocketConnection();
                }
                catch (Exception ex)
                {
                    // Log error
                    MisaZa.UtilityClasses.ModCommon.TraceLog(string.Format("ERROR CloseApplicationPopup OnBtnYes MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace));
                }
                MisaZa.Models.ICloseApplication closeApp = DependencyService.Get<MisaZa.Models.ICloseApplication>();
                // DependencyService returns null when no platform implementation is registered;
                // the app then stays open and Yes is re-enabled.
                if (closeApp != null)
                {
                    closeApp.closeApplication();
                }

                DisableButton(false);
            }
            catch (Exception ex)
            {
                MisaZa.UtilityClasses.ModCommon.TraceLog("Error CloseApplicationPopup OnBtnYes " + ex.Message.ToString());
            }
        }

        private void OnBtnNo(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            ClosePopup();
        }

        private void OnBtnClosePopup(object sender, System.EventArgs args)
        {
            ClosePopup();
        }

        public void ClosePopup()
        {
            try
            {
                // Popping is skipped when no popup is on the stack.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                MisaZa.UtilityClasses.ModCommon.TraceLog("Error CloseApplicationPopup ClosePopup " + ex.Message.ToString());
            }
        }

        public void DisableButton(bool IsDisable)
        {
            try
            {
                if (IsDisable)
                {
                    ImgYes.IsEnabled = false;
                }
                else
                {
                    ImgYes.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                MisaZa.UtilityClasses.ModCommon.TraceLog("Error CloseApplicationPopup DisableButton " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returning false reports the back press as not handled by this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
            // Content is dropped once the popup is hidden, so this instance shows nothing if
            // pushed again.
            this.Content = null;
        }

        public CloseApplicationPopup() {
            // The page is its own binding context before the XAML loads, so its bindings resolve
            // against this class.
            this.BindingContext = this;
            this.InitializeComponent();
        }
    }
}
