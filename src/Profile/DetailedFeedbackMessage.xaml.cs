/*
 * Popup page that shows one feedback entry's type and message, copied from a dynamic object into
 * the page's own new profile view model, and closes itself from a button handler.
 */
using MisaZa.ViewModels.Profile;
using System;
using Rg.Plugins.Popup.Pages;
using MisaZa.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;

namespace MisaZa.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailedFeedbackMessage : PopupPage
    {
        ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// Because obj is dynamic, a missing FeedbackTypeDetail or Message member fails only at
        /// runtime.
        /// </summary>
        public DetailedFeedbackMessage(dynamic obj)
        {
            BindingContext = vm;
            InitializeComponent();
            vm.FeedbackType = obj.FeedbackTypeDetail;
            vm.FeedbackMessage = obj.Message;
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when a popup is open; PopAsync is not awaited, so failures inside its
                // task bypass this catch.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception E)
            {
                ModCommon.TraceLog("Error Tournament-OnBtnClosePopup " + E.Message.ToString());
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returns false, marking the back press as not handled by this page.
            return false;
        }
    }
}
