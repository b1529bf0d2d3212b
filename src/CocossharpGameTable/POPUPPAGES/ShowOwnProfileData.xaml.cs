/*
 * A popup that shows the current player's name, id and own emoji list on the game table. Each time
 * it appears it copies the caller-set PlayerName and PlayerID into the view model, fills the emoji
 * list from AnimationCLS.objOwnEmojiSpriteBtn, scrolls to the top and starts a profile fetch
 * without waiting for it. Tapping an emoji raises PopupCommand with a four-item string array, then
 * PopupClose, then pops the top popup. Tapping the profile opens a single reused avatar popup for
 * users who are not play-money users.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.GameTables;
using MisaZa.Views.CocossharpGameTable.CocossharpSoloGame;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowOwnProfileData : PopupPage, IDisposable
    {
        GameTablePopupViewModel vm = new GameTablePopupViewModel();
        public bool IsPageOpen = false;
        ProfileDataOnTable ObjProfileData;
        public dynamic objEmoji, PlayerName, PlayerID, EmojiLeft, TimeBankLeft;
        SetPlayerAvatarPopup ObjSetPlayerAvatarPopup;
        public event PopupCloseDelegate PopupClose;
        public event PopupCommandDelegate PopupCommand;
        public ShowOwnProfileData()
        {
            try
            {
                // The view model is assigned before InitializeComponent, so bindings created from
                // the XAML resolve against it.
                BindingContext = vm;
                InitializeComponent();
                // One avatar popup instance is kept for the page's lifetime, and its IsPageOpen
                // flag stops it being pushed twice.
                ObjSetPlayerAvatarPopup = new SetPlayerAvatarPopup();
            }
            catch (Exception ES)
            {
                ModCommon.TraceLog("Error  ShowOwnEmojiPopup ShowOwnEmojiPopup " + ES.Message + ES.StackTrace);
            }
        }
        /// <summary>
        /// async void: the caller does not wait, and any exception from the fetch is logged
        /// here, leaving ObjProfileData unchanged.
        /// </summary>
        public async void GetProfileData()
        {
            try
            {
                ObjProfileData = await vm.GetProfileDataOnTable(App.objMainUserViewModel.UserId);
            }
            catch (Exception E) { ModCommon.TraceLog("Error ShowOwnProfileData-GetProfileData " + E.Message); }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // PlayerName and PlayerID must be set by the caller before the popup appears, or
                // the view model gets null.
                GetUserProfile();
                OwnEmojiItemList.FlowItemsSource = AnimationCLS.objOwnEmojiSpriteBtn.ToList();
                // Resets the list to its first item without animation, so a reopened popup does
                // not keep its old scroll position.
                OwnEmojiItemList.FlowScrollTo(0, ScrollToPosition.Start, false);
                // Not awaited, so ObjProfileData may still hold the previous result after
                // OnAppearing returns.
                GetProfileData();
            }
            catch (Exception ES)
            {
                ModCommon.TraceLog("Error  ShowOwnEmojiPopup OnAppearing " + ES.Message + ES.StackTrace);
            }
        }
        public async void GetUserProfile()
        {
            try
            {
                vm.lblUserName = PlayerName;
                vm.lblUserId = PlayerID;
            }
            catch (Exception E)
            {

            }
        }
        void Handle_EmojiItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                dynamic item = e.Item;
                // Copying the event to a local keeps it from turning null between the check and
                // the call.
                var popupCommand = PopupCommand;
                if (popupCommand != null)
                {
                    // The array holds the command kind, objEmoji as text, the tapped item's Key
                    // and an own-emoji marker. Key is bound at run time, so an item without it
                    // throws, and the catch logs the error.
                    popupCommand(new string[] { "EMOJI", Convert.ToString(objEmoji), Convert.ToString(item.Key), "ISOWNEMOJI" });
                }
                PopupClose?.Invoke();
                // PopAsync runs only when at least one popup is on the stack, and it is not
                // awaited.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception E)
            {
                ModCommon.TraceLog("Error  ShowOwnEmojiPopup Handle_EmojiItemTapped " + E.Message + E.StackTrace);
            }
        }
        void OnProfileClick(object sender, EventArgs args)
        {
            try
            {
                if (!ModCommon.IsPlayMoneyUser)
                {
                    if (!ObjSetPlayerAvatarPopup.IsPageOpen)
                    {
                        // The flag is set before the push, so a quick second tap does not push the
                        // same page again.
                        ObjSetPlayerAvatarPopup.IsPageOpen = true;
                        PopupNavigation.Instance.PushAsync(ObjSetPlayerAvatarPopup);
                    }
                }
            }
            catch (Exception E) { }
        }
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                PopupClose?.Invoke();
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception E)
            {
                ModCommon.TraceLog("Error  ShowOwnEmojiPopup OnBtnClosePopup " + E.Message + E.StackTrace);
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Cleared each time the popup leaves the screen. No code in this class sets it to
            // true.
            IsPageOpen = false;
        }
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
        #region IDisposable 
        bool disposed = false;
        /// <summary>
        /// The handle wraps IntPtr.Zero and does not own it, so disposing it releases no native
        /// resource.
        /// </summary>
        SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);
        ~ShowOwnProfileData()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here without doing anything.
            if (disposed) { return; }
            // The finalizer passes false, so the handle is disposed only on an explicit Dispose
            // call.
            if (disposing)
            {
                handle.Dispose();

            }
            disposed = true;
        }
        #endregion
    }
}
