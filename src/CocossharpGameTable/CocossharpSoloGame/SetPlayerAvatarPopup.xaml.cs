using System;
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CocossharpGameTable.CocossharpSoloGame
{
    /// <summary>
    /// The avatar picker opened from the player's own profile on the table.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetPlayerAvatarPopup : PopupPage
    {
        /// <summary>Set by the opener; reset when the picker closes.</summary>
        public bool IsPageOpen;

        public SetPlayerAvatarPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the picker.
        /// </summary>
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-OnBtnClosePopup " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}
