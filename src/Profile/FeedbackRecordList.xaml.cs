/*
 * Shows a popup listing feedback records. The constructor binds a ProfilePageViewModel and then
 * starts an async load whose result fills FeedBackListView. Tapping a row opens a
 * DetailedFeedbackMessage popup for that item, and the close button pops the top popup.
 */
using MisaZa.ViewModels.Profile;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MisaZa.Models;
using Plugin.SimpleAudioPlayer;
using MisaZa.UtilityClasses;
using Rg.Plugins.Popup.Services;
using MisaZa.ViewModels.Lobby;

namespace MisaZa.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackRecordList : PopupPage
    {
        FeedBackData _FeedBackData;
        ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// Set while a detail popup push is awaiting, so further taps are ignored until it
        /// finishes.
        /// </summary>
        bool IsClicked;
        public FeedbackRecordList()
        {
            BindingContext = vm;
            InitializeComponent();
            // Not awaited (async void), so the page is shown before the list arrives; load errors
            // are logged inside.
            GetFeedBackList();
        }

        public async void GetFeedBackList()
        {
            try
            {
                _FeedBackData = await vm.BindFeedBackList();
                if (_FeedBackData !=null)
                {
                    // On a null result the list keeps its previous source.
                    FeedBackListView.ItemsSource = _FeedBackData.ObjFeedBackList;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error FeedbackRecordList-GetFeedBackList " + ex.Message);
            }
        }

        private void OnItemTapFeedBack(object sender, ItemTappedEventArgs g)
        {
            try
            {
                if (g.Item == null)
                    return;

                OnFeedbackTap(g.Item);
            }
            catch (Exception ex)
            {
            }
        }

        public async void OnFeedbackTap(object TempObj)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                   
                    // The dynamic cast picks the DetailedFeedbackMessage constructor at run time
                    // from the tapped item's actual type.
                    await PopupNavigation.Instance.PushAsync(new DetailedFeedbackMessage((dynamic)TempObj));
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {

            }
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Checking the count avoids popping an empty stack; PopAsync itself is not
                // awaited.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {

            }

        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false reports the back press as unhandled.
            return false;
        }
    }
}
