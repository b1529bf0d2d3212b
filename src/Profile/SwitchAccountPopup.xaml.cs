using System;
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Profile
{
    /// <summary>
    /// The Switch Account popup of the settings menu.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchAccountPopup : PopupPage
    {
        public bool IsPageOpen;

        public SwitchAccountPopup(string CallFrom)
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
                ModCommon.TraceLog("Error SwitchAccountPopup-OnBtnClosePopup " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}
