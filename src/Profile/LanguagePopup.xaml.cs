/*
 * Language choice popup. Each language button passes its code to one method, which records it in
 * the view model and in SettingsImplementationChanges at once and then pushes
 * ConfirmLanguageSetting on top of this popup.
 */
using System;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Profile;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Profile
{
    /// <summary>
    /// The language choice of the settings menu: a choice is saved and the app asks to restart (ConfirmLanguageSetting).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguagePopup : PopupPage
    {
        public bool IsPageOpen;
        string callFrom;
        ProfilePageViewModel vm = new ProfilePageViewModel();

        public LanguagePopup(string CallFrom)
        {
            callFrom = CallFrom;
            // The BindingContext is set before InitializeComponent, so the XAML bindings see the
            // view model from the start.
            BindingContext = vm;
            InitializeComponent();
        }

        void OnEnglishClick(object sender, EventArgs args) => ChooseLanguage("en");

        void OnHindiClick(object sender, EventArgs args) => ChooseLanguage("hi");

        /// <summary>
        /// Saves the chosen language and opens the restart question.
        /// </summary>
        async void ChooseLanguage(string lang)
        {
            try
            {
                vm.SelectedLang = lang;
                // The choice is stored before the restart question is pushed, not after it is
                // answered.
                SettingsImplementationChanges.Lang = vm.SelectedLang;
                // This popup stays underneath the question on the popup stack.
                await PopupNavigation.Instance.PushAsync(new ConfirmLanguageSetting());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LanguagePopup-ChooseLanguage " + ex.Message);
            }
        }

        /// <summary>
        /// Closes the popup.
        /// </summary>
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // The pop runs only when some popup is on the stack. It is not awaited, so the
                // catch sees only errors thrown before the pop starts.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LanguagePopup-OnBtnClosePopup " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Cleared whenever the popup leaves the screen.
            IsPageOpen = false;
        }
    }
}
