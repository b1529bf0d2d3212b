/*
 * A popup page for choosing which sound effects are flagged and for a mute-all switch. Each sound
 * item keeps its state in two opacities: ImageOpacity2 at 1 marks it selected and ImageOpacity1 at
 * 1 marks it cleared. The mute-all state is shown by RB_MuteImage and RB_MuteImage1, one at
 * opacity 1 and the other at 0. Tapping the list or the mute image only changes these opacities.
 * Handle_TouchCompleted turns them into the view model's flags, SaveSoundSetting copies those
 * flags into SettingsImplementationChanges, and then the popup closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Profile;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoundSettingPopupPage : PopupPage
    {
        #region Global Variable
        /// <summary>
        /// Assigned only after the view model's list has loaded; until then the LINQ calls on it
        /// throw and the surrounding catch logs the error.
        /// </summary>
        IEnumerable<ProfilePageViewModel.AllSoundType> allSoundType;
        ProfilePageViewModel vm = new ProfilePageViewModel();
        public bool IsPageOpen;
        /// <summary>
        /// Lock object used by OnSoundClick, so preview playback calls from this page instance run
        /// one at a time.
        /// </summary>
        object mulipleClick = new object();
        static int SliderCount;
        object SelectedSound;
        #endregion

        #region Page Loaded
        public SoundSettingPopupPage()
        {
            BindingContext = vm;
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            GetSoundList();
            try
            {
               // GetSoundList is not awaited, so these lines run before the sound list has loaded.
               vm.lblVolume = SettingsImplementationChanges.MaxVolume;

                vm.IsMuteAll= SettingsImplementationChanges.IsMuteAll;
                // Selects the mute image when the saved mute-all flag is on, and its alternative
                // otherwise.
                if (vm.IsMuteAll == true)
                {
                    RB_MuteImage.Opacity = 1;
                    RB_MuteImage1.Opacity = 0;
                }
                else
                {
                    RB_MuteImage.Opacity = 0;
                    RB_MuteImage1.Opacity = 1;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-OnAppearing " + ex.Message.ToString());
            }
        }
        public async void GetSoundList()
        {
            try
            {
                // Execution resumes here only after the view model has filled SoundList; the list
                // view and allSoundType then share that same sequence.
                await vm.ShowSoundList();
                SoundList.ItemsSource = vm.SoundList;
                allSoundType = vm.SoundList;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-GetSoundList " + ex.Message.ToString());
            }
        }
        private void SoundItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // A null item is ignored rather than passed on to the dynamic handler.
                if (e.Item == null)
                    return;

                SoundListItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BankItemTapped " + ex.Message.ToString());
            }
        }
        public async void SoundListItemTapped(dynamic ObjTemp)
        {
            try
            {
                // Swaps the item's two opacities; an item with neither at 1 stays as it is.
                if (ObjTemp.ImageOpacity2 == 1)
                {
                    ObjTemp.ImageOpacity2 = 0;
                    ObjTemp.ImageOpacity1 = 1;
                }
                else if (ObjTemp.ImageOpacity1 == 1)
                {
                    ObjTemp.ImageOpacity1 = 0;
                    ObjTemp.ImageOpacity2 = 1;
                }
                // If any item is selected while mute-all is shown, the mute image switches off.
                // Example: mute-all is on and every item is selected; tapping item A clears A, the
                // others are still selected, so the mute image changes to RB_MuteImage1.
                if ((allSoundType.Select(x => x.ImageOpacity2).Where(x => x == 1)).ToList().Count > 0)
                {
                    if (RB_MuteImage.Opacity == 1)
                    {
                        RB_MuteImage.Opacity = 0;
                        RB_MuteImage1.Opacity = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-SoundListItemTapped " + ex.Message.ToString());
            }
        }
        public void OnSoundClick(object sender, EventArgs args)
        {
            try
            {
                lock (mulipleClick)
                {
                    var btn = (Image)sender;
                    // The tapped image's binding context is read dynamically, so its SoundID
                    // member is resolved at run time.
                    var sound = ((dynamic)btn.BindingContext).SoundID;
                    PlaySound(sound);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnSoundClick " + ex.Message.ToString());
            }
        }
        public async void OnMuteClick(object sender, EventArgs args)
        {
            try
            {
                // Turning mute-all on selects every item. Turning it off leaves each item as it
                // was.
                if (RB_MuteImage.Opacity == 0)
                {
                    RB_MuteImage.Opacity = 1;
                    RB_MuteImage1.Opacity = 0;
                    foreach (var obj in vm.SoundList)
                    {
                        obj.ImageOpacity1 = 0;
                        obj.ImageOpacity2 = 1;
                    }
                }
                else
                {
                    RB_MuteImage.Opacity = 0;
                    RB_MuteImage1.Opacity = 1;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnMuteClick " + ex.Message.ToString());
            }
        }
        public void PlaySound(string soundId)
        {
            try
            {
                AnimationCLS.PlayGameSoundEffect(soundId);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSetting-PlaySound " + ex.Message.ToString());
            }

        }
        public void SaveSoundSetting()
        {
            try
            {
                // Copies every view model flag and the volume into the stored settings; any
                // exception here is swallowed without logging.
                SettingsImplementationChanges.IsTurnEnd = vm.IsTurnEnd;
                SettingsImplementationChanges.IsCardShuffle = vm.IsCardShuffle;
                SettingsImplementationChanges.IsYourTurn = vm.IsYourTurn;
                SettingsImplementationChanges.IsPlayerFold = vm.IsPlayerFold;
                SettingsImplementationChanges.IsPlayerBet = vm.IsPlayerBet;
                SettingsImplementationChanges.IsPlayerCheck = vm.IsPlayerCheck;
                SettingsImplementationChanges.IsPlayerAllIn = vm.IsPlayerAllIn;
                SettingsImplementationChanges.IsMuteAll = vm.IsMuteAll;
                SettingsImplementationChanges.IsPlayerRaise = vm.IsPlayerRaise;
                SettingsImplementationChanges.IsCardDeal = vm.IsCardDeal;
                SettingsImplementationChanges.IsChipMove = vm.IsChipMove;
                SettingsImplementationChanges.MaxVolume = vm.lblVolume;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Button Event
        private void CancelHandle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            // PopAsync is called only while a popup is on the stack, and it is not awaited.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync(true);
        }
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync(true);
        }
        private void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // Collected before the branch: the SoundIDs of the currently selected items.
                var list = (allSoundType.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID)).ToList();

                // With mute-all shown, every flag is set to true, whatever the item selection is.
                if (RB_MuteImage.Opacity == 1)
                {
                    vm.IsMuteAll = true;
                    vm.IsTurnEnd = true;
                    vm.IsYourTurn = true;
                    vm.IsPlayerFold = true;
                    vm.IsPlayerBet = true;
                    vm.IsPlayerCheck = true;
                    vm.IsPlayerAllIn = true;
                    vm.IsPlayerRaise = true;
                    vm.IsCardDeal = true;
                    vm.IsChipMove = true;
                    vm.IsCardShuffle = true;
                }
                else if (list.Count >= 0 && RB_MuteImage.Opacity != 1)
                {
                    // Otherwise every flag is first reset to false, then set again only for the
                    // selected IDs. IDs not listed below are ignored. Example: selecting BET and
                    // FOLD leaves only IsPlayerBet and IsPlayerFold true.
                    vm.IsMuteAll = false;
                    vm.IsTurnEnd = false;
                    vm.IsCardShuffle = false;
                    vm.IsYourTurn = false;
                    vm.IsPlayerFold = false;
                    vm.IsPlayerBet = false;
                    vm.IsPlayerCheck = false;
                    vm.IsPlayerAllIn = false;
                    vm.IsMuteAll = false;
                    vm.IsPlayerRaise = false;
                    vm.IsCardDeal = false;
                    vm.IsChipMove = false;
                    foreach (var item in list)
                    {
                        switch (item)
                        {
                            case "ENDTURN":
                                vm.IsTurnEnd = true;
                                break;
                            case "CARDSHUFF":
                                vm.IsCardShuffle = true;
                                break;
                            case "YOURTURN":
                                vm.IsYourTurn = true;
                                break;
                            case "POT":
                                vm.IsChipMove = true;
                                break;
                            case "DEALCARD":
                                vm.IsCardDeal = true;
                                break;
                            case "CHECK":
                                vm.IsPlayerCheck = true;
                                break;
                            case "BET":
                                vm.IsPlayerBet = true;
                                break;
                            case "RAISE":
                                vm.IsPlayerRaise = true;
                                break;
                            case "FOLD":
                                vm.IsPlayerFold = true;
                                break;
                            case "ALLIN":
                                vm.IsPlayerAllIn = true;
                                break;

                        }
                    }
                }
                // Saving has to come after the flags are set, because SaveSoundSetting reads them
                // from the view model.
                SaveSoundSetting();
                CustomToast.ShortMessage("Sound settings saved successfully!!!");
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Handle_TouchCompleted " + ex.Message.ToString());
            }
        }
        public void OnReset(object sender, EventArgs args)
        {
            try
            {

                // Resets the volume and turns mute-all on, then saves. The other flags are saved
                // with whatever values the view model currently holds.
                vm.lblVolume = "1";
                vm.IsMuteAll = true;
                SaveSoundSetting();
                RB_MuteImage.Opacity = 1;
                RB_MuteImage1.Opacity = 0;
                // The reload is not awaited, so ItemsSource is set to whatever SoundList holds at
                // this moment, and allSoundType is not reassigned.
                vm.ShowSoundList();
                SoundList.ItemsSource = vm.SoundList;
                CustomToast.ShortMessage("Sound settings set successfully!!!");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSetting-OnReset " + ex.Message.ToString());
            }
        }
        #endregion

        #region OverRide Events
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Cleared when the popup leaves the screen; this code never sets it back to true.
            IsPageOpen = false;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false means this page does not handle the back press, so default handling
            // applies.
            return false;
        }
        #endregion

    }
}
