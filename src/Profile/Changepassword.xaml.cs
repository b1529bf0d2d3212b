using System;
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Profile
{
    /// <summary>
    /// The Change Password popup of the settings menu.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Changepassword : PopupPage
    {
        public bool IsPageOpen;

        public Changepassword()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the popup.
        /// </summary>
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Changepassword-OnBtnClosePopup " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}
