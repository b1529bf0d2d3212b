/*
 * Popup page that confirms a language change by logging the user out and closing the app. On the
 * confirm touch, it disables the yes button and awaits the logout. It then unsubscribes messages,
 * closes the socket and asks a platform service to close the application on the main thread. The
 * cancel and close handlers pop the top popup only when the popup stack is non-empty.
 */
using MisaZa.Models;
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Services;
using System;
using TouchEffect;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmLanguageSetting : Rg.Plugins.Popup.Pages.PopupPage
    {
        public ConfirmLanguageSetting()
        {
            // The page is its own binding source, set before the XAML is loaded.
            BindingContext = this;
            InitializeComponent();

        }

        private async void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                DisableButton(true);
                // Logout or cleanup failures are only logged, so the application still closes
                // afterwards.
                try
                {

                    await App.objMainUserViewModel.SendLogout();

                    ModCommon.UnsubscribeMessage();
                    App.objMainUserViewModel.CloseSocketConnection();
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog(string.Format("ERROR ConfirmLanguageSetting OnBtnYes MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace));
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    ICloseApplication closer = DependencyService.Get<ICloseApplication>();
                    // If no platform implementation is registered, the null-conditional call skips
                    // closing.
                    closer?.closeApplication();
                });
                DisableButton(false);
            }
            catch (Exception)
            {
            }
        }

        private void CancelHandle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }

        }

        public void DisableButton(bool IsDisable)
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

        /// <summary>
        /// Returning false marks the back press as unhandled, so the default back behavior
        /// proceeds.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
