/*
 * Shows a popup that asks for a protected table's password and reports the result through
 * ProtectedTableCommand. Close and cancel raise the event with false and no password. OK raises it
 * with true and vm.Password, but only when that password is non-empty.
 */
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Lobby;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordProtectedPanel : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Subscribers receive (accepted, password); the password is null whenever accepted is
        /// false.
        /// </summary>
        public event ProtectedTableCommandDelegate ProtectedTableCommand;
        private GameLobbyViewModel vm = new GameLobbyViewModel();

        public PasswordProtectedPanel()
        {
            // Set before InitializeComponent so the XAML bindings resolve against vm as soon as
            // they are created.
            this.BindingContext = vm;
            InitializeComponent();
        }

        #region CLOSE POPUP

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                ProtectedTableCommand?.Invoke(false, null);

                // Here the event fires before the pop, and the pop is not awaited.
                if (PopupNavigation.Instance.PopupStack.Count > 0) PopupNavigation.Instance.PopAsync();
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region DISPLAY PASSWORD
        void OnTapPass(object sender, EventArgs args)
        {
            try
            {
                // When EyeOn is hidden the text is visible, so this branch masks it and swaps the
                // icons.
                if (EyeOn.Opacity == 0)
                {
                    EyeOn.Opacity = 1;
                    EyeOff.Opacity = 0;
                    Password.IsPassword = true;
                }
                else
                {
                    EyeOn.Opacity = 0;
                    EyeOff.Opacity = 1;
                    Password.IsPassword = false;
                }
                if (Password.Text != null)
                {
                    // Moves the caret to the end of the text; this is skipped while the entry is
                    // still null.
                    Password.CursorPosition = Password.Text.Length;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PasswordProtectedPanel OnTapPass" + ex.Message);
            }
        }
        #endregion

        #region CLICKS COMMANDS

        async void OnBtnCanclePopup(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0) await PopupNavigation.Instance.PopAsync();

                ProtectedTableCommand?.Invoke(false, null);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PasswordProtectedPanel OnBtnFoldPopup" + ex.Message);
            }

        }
        async void OnBtnOK(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // The server checks the password the player typed when the table is joined.
                if (!string.IsNullOrEmpty(vm.Password))
                {
                    // The popup is removed before the event fires.
                    if (PopupNavigation.Instance.PopupStack.Count > 0) await PopupNavigation.Instance.PopAsync();

                    ProtectedTableCommand?.Invoke(true, vm.Password);
                }
                else
                {
                    // A null or empty password is reset to "" and a toast is shown. The popup
                    // stays open and no event is raised.
                    vm.Password = "";
                    CustomToast.ShortMessage("Invalid Password !!!");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PasswordProtectedPanel OnBtnFoldPopup" + ex.Message);
            }
        }
        #endregion

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press, so the popup can close only through
            // its buttons.
            return true;
        }
    }
}
