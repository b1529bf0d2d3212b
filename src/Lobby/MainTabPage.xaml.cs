using MisaZa.UtilityClasses;
using MisaZa.Views.Profile;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Lobby
{
    /// <summary>
    /// The home page once signed in: it opens the app's pages.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTabPage : ContentPage
    {
        public MainTabPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        /// <summary>
        /// Opens a popup above the page.
        /// </summary>
        async void OpenPopup(Rg.Plugins.Popup.Pages.PopupPage popup)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OpenPopup " + ex.Message);
            }
        }

        void OnSettingsTap(object sender, EventArgs args) => OpenPopup(new SettingPopup());

        void OnContactTap(object sender, EventArgs args) => OpenPopup(new ContactPopup());

        void OnFeedbackTap(object sender, EventArgs args) => OpenPopup(new FeedbackRecordList());

        /// <summary>
        /// Opens the career page.
        /// </summary>
        async void OnCareerTap(object sender, EventArgs args)
        {
            try
            {
                await Navigation.PushAsync(new Career.Career());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OnCareerTap " + ex.Message);
            }
        }
    }
}
