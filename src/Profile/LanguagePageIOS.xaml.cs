using MisaZa.LanguageHelpers;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Profile;
using MisaZa.Views.Lobby;
using MisaZa.Views.LOGIN;
using Plugin.Multilingual;
using System;
using System.Globalization;
using System.Threading.Tasks;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguagePageIOS : ContentPage
    {
        #region Variable declaration
        private string callFrom = "";
        #endregion

        #region Public Variable
        public bool IsPageOpen = false;
        ProfilePageViewModel vm = new ProfilePageViewModel();
        #endregion

        #region Parameterized constructor
        public LanguagePageIOS(string CallFrom)
        {
            callFrom = CallFrom;
            // The BindingContext is set before InitializeComponent so the XAML bindings resolve
            // against vm from the start.
            this.BindingContext = vm;
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
        #endregion
        
        #region Events
        // Execute When Load Events getting Called
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The stored language drives which radio image shows, so an unsaved choice from an
                // earlier visit is discarded.
                vm.SelectedLang = SettingsImplementationChanges.Lang;
                SetLangTab(vm.SelectedLang);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnAppearing " + ex.Message);
            }
        }

        //This method call on click event for English Language Button  
        public void OnEnglishBtnClick(object sender, EventArgs args)
        {
            try
            {
                SetLangTab("en");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message);
            }
        }

        //This method call on click event for Hindi Language Button  
        public void OnHindiBtnClick(object sender, EventArgs args)
        {
            try
            {
                SetLangTab("hi");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message);
            }
        }

        //This method is used to set Selected language button by performing on tap event
        private void SetLangTab(string StrBtnName)
        {
            try
            {
                // Each row stacks two images in one cell, and their opacities swap so exactly one
                // is visible. For "en": EnglishBtn 0, EnglishBtn1 1, HindiBtn 1, HindiBtn1 0.
                if (StrBtnName == "en")
                {
                    EnglishBtn.Opacity = 0;
                    EnglishBtn1.Opacity = 1;
                    HindiBtn.Opacity = 1;
                    HindiBtn1.Opacity = 0;
                    vm.SelectedLang = "en";
                }
                else if (StrBtnName == "hi")
                {
                    EnglishBtn.Opacity = 1;
                    EnglishBtn1.Opacity = 0;
                    HindiBtn.Opacity = 0;
                    HindiBtn1.Opacity = 1;
                    vm.SelectedLang = "hi";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-SetLangTab " + ex.Message);
            }
        }

        //On tap event for confirm language settings
        public async void OnConfirm(object sender, EventArgs args)
        {
            // Tapping the image or label runs this with a 100 ms delay; ContinueWith then hands
            // OnSaveClick to the UI thread, as the MainPage swap must happen there.
            await Task.Delay(TimeSpan.FromMilliseconds(100)).ContinueWith((m) => Device.BeginInvokeOnMainThread(OnSaveClick)).ConfigureAwait(false);
        }

        //Tap completed event for Confirm button
        private void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                OnSaveClick();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-Handle_TouchCompleted " + ex.Message);
            }
        }

        //This Method Open Main Lobby Page And Update Language Settings
        public async void OnSaveClick()
        {
            try
            {
                SaveLanguageSetting();
                // The culture must already be set before this line, so the new LoginPage and
                // MainTabPage build their translated text in the chosen language.
                App.Current.MainPage = new LoginPage(new MainTabPage());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-OnSaveClick " + ex.Message);
            }
        }

        //Get Selected Language and Update To local database
        public void SaveLanguageSetting()
        {
            try
            {
                SettingsImplementationChanges.Lang = vm.SelectedLang;
                // An empty value is replaced with "NO"; any value already stored is left
                // unchanged.
                if (SettingsImplementationChanges.ShowLangPopup == "")
                    SettingsImplementationChanges.ShowLangPopup = "NO";
                // Initialize the Current Culture Info...
                CultureInfo cultureInfo = new CultureInfo(vm.SelectedLang);
                // The CultureInfo is built from vm.SelectedLang, which holds only "en" or "hi"
                // once SetLangTab has run.
                CrossMultilingual.Current.CurrentCultureInfo = cultureInfo;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-SaveLanguageSetting " + ex.Message);
            }
        }

        //On tap event for Reset to default language English
        public void OnResetButton(object sender, EventArgs args)
        {
            try
            {
                // Reset only changes the on-screen selection to English; nothing is stored until
                // the save runs.
                SetLangTab("en");
                CustomToast.ShortMessage("Language settings Reset successfully!!!");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-OnResetButton " + ex.Message);
            }
        }

        //Disappear method call when Close Page
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // This is the only shown place that writes IsPageOpen.
            IsPageOpen = false;
        }
        #endregion
    }
}
