/*
 * Shows another player's profile at a game table as a popup, where the user can mark that player
 * with one of six note colours, a short tag or a mute, send an emoji, or open a report page. The
 * caller fills the public fields before display, and OnAppearing copies them into the view model
 * that every handler shares, then resets the colour ticks, sets the avatar and starts the async
 * loads. Colour taps use each tick's opacity as the selection state and keep NoteColorCode in step
 * with it. The close button saves the note into the shared dictionary on
 * SettingsImplementationChanges, serializes it and broadcasts the seat's colour through
 * MessagingCenter. An emoji tap raises PopupCommand and closes without saving.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using DLToolkit.Forms.Controls;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels;
using MisaZa.ViewModels.GameTables;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowOtherProfileData : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
        /// <summary>
        /// Sent as the second element of the EMOJI command array, converted with Convert.ToString.
        /// </summary>
        public dynamic objEmoji;
        /// <summary>
        /// Set by the caller before the page appears; OnAppearing reads name and id, and
        /// ListConvertToJson calls SeatNo.ToString(), so SeatNo must be non-null by the time a note
        /// is saved.
        /// </summary>
        public dynamic PlayerName, PlayerID, SeatNo;
        public string ProfileURL;
        /// <summary>
        /// Cleared in OnDisappearing; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen;
        /// <summary>
        /// Filled asynchronously by GetProfileData; it stays at its earlier value until that await
        /// completes.
        /// </summary>
        private Models.ProfileDataOnTable ObjProfileData;
        /// <summary>
        /// Created anew on each OnAppearing and stored by reference in the shared dictionary when
        /// saved, so a later visit never mutates an entry already stored; nulled again in
        /// OnDisappearing.
        /// </summary>
        private Models.PlayerNoteDetails ObjPlayerDetails;
        bool IsExists;

        public event PopupCloseDelegate PopupClose;
        public event PopupCommandDelegate PopupCommand;

        /// <summary>
        /// Bound as BindingContext and read or written by every handler below, so the XAML and the
        /// code share one state object.
        /// </summary>
        GameTablePopupViewModel vm = new GameTablePopupViewModel();
        public ShowOtherProfileData()
        {
            try
            {
                // These exact strings are what GetPlayerAvatar, SetSavedValues and SetColors
                // compare NoteColorCode against, with an ordinal string compare, so a stored code
                // in another case or format matches none of them and falls back to black.
                vm.FNoteColor = "#ff84ff";
                vm.SNoteColor = "#83d7c0";
                vm.TNoteColor = "#00abe1";
                vm.FourNoteColor = "#f3595b";  
                vm.FifthNoteColor = "#ffc875";  
                vm.SixNoteColor = "#37c766";
                vm.TagText = "";

                // BindingContext is assigned before InitializeComponent, so the XAML bindings
                // resolve against vm as soon as the controls are built.
                BindingContext = vm;
                InitializeComponent();

                // Items come from the shared emoji sprite collection; each must expose a Key
                // member, which Handle_EmojiItemTapped reads through dynamic.
                EmojiItemList.FlowItemsSource = AnimationCLS.objEmojiSpriteBtn.ToList();
                EmojiItemList.FlowScrollTo(0, ScrollToPosition.Start, false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error  ShowEmojiPopup ShowEmojiPopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Wraps IntPtr.Zero with ownsHandle set to false, so disposing it in Dispose(true) never
        /// closes an operating-system handle.
        /// </summary>
        System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(System.IntPtr.Zero, false);

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // A fresh details object per visit, so saving here replaces the dictionary entry
                // instead of changing one stored earlier.
                ObjPlayerDetails = new Models.PlayerNoteDetails();

                vm.lblUserName = PlayerName;
                vm.lblUserId = PlayerID;
                vm.PlayerImageURL = ProfileURL;
                // NoteColorCode and TagText are cleared before GetPlayerCodeData starts, so an
                // earlier player's note never carries over to this one.
                vm.NoteColorCode = "";
                vm.TagText = "";
                // Started without being awaited, so SetSavedValues and GetPlayerAvatar run against
                // whatever NoteColorCode holds at that moment.
                _ = GetPlayerCodeData();
                SetSavedValues();
                GetPlayerAvatar();
                GetProfileData();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData OnAppearing " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes the current colour, tag and mute into the shared player-note dictionary keyed by
        /// user id, then persists and broadcasts through ListConvertToJson.
        /// </summary>
        public void OnSaveColorCode()
        {
            try
            {
                // An entry is kept while it holds a colour, a tag or a mute. With none of these,
                // the else branch deletes any stored entry instead, so a cleared note does not
                // linger in settings.
                if (vm.NoteColorCode != "" || vm.TagText != "" || vm.IsPlayerMute)
                {
                    ObjPlayerDetails.PlayerColorCode = vm.NoteColorCode;
                    ObjPlayerDetails.PlayerTagText = vm.TagText;
                    ObjPlayerDetails.IsMutePlayer = vm.IsPlayerMute;

                    // Update-or-add by key, so a player who already has a note is overwritten
                    // instead of Add throwing on a duplicate key.
                    if (SettingsImplementationChanges.ObjPlayerNote.ContainsKey(vm.lblUserId))
                    {
                        SettingsImplementationChanges.ObjPlayerNote[vm.lblUserId] = ObjPlayerDetails;
                    }
                    else
                    {
                        SettingsImplementationChanges.ObjPlayerNote.Add(vm.lblUserId, ObjPlayerDetails);
                    }

                    ListConvertToJson();

                    vm.PlayerCodeColor = Color.FromHex(vm.NoteColorCode);
                    vm.TagText = vm.TagText;
                }
                else
                {
                    // Removal and the broadcast only happen when an entry exists; in this branch
                    // NoteColorCode is "", so the seat receives an empty colour.
                    if (SettingsImplementationChanges.ObjPlayerNote.ContainsKey(vm.lblUserId))
                    {
                        SettingsImplementationChanges.ObjPlayerNote.Remove(vm.lblUserId);
                        ListConvertToJson();
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData OnSaveColorCode " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps the selected code to an avatar background image; an empty code or one outside the
        /// six gives AvatarBlack. Example: "#00abe1" equals TNoteColor and gives AvatarBlue.
        /// </summary>
        public void GetPlayerAvatar()
        {
            try
            {
                if (vm.NoteColorCode != ""
                    )
                {
                    if (vm.NoteColorCode == vm.FNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarPurple";
                    }
                    else if (vm.NoteColorCode == vm.SNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarSeaGreen";
                    }
                    else if (vm.NoteColorCode == vm.TNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarBlue";
                    }
                    else if (vm.NoteColorCode == vm.FourNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarRed";
                    }
                    else if (vm.NoteColorCode == vm.FifthNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarYellow";
                    }
                    else if (vm.NoteColorCode == vm.SixNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarGreen";
                    }
                    else
                    {
                        BG_PlayerAvatar.Source = "AvatarBlack";
                    }
                }
                else 
                {
                    BG_PlayerAvatar.Source = "AvatarBlack";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData-GetPlayerAvatar " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Caps the note entry at 30 characters by keeping the first 30. Example: pasting 35
        /// characters leaves 30; setting Text raises this event again, but then the length is 30
        /// and nothing more is cut.
        /// </summary>
        private void ClubNotice_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (e.NewTextValue != null && e.NewTextValue.Length > 30)
                {
                    ColorNote.Text = ColorNote.Text.Remove(30);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData-ClubNotice_TextChanged " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Only the "MutePlayer" checkbox is acted on; other ids are ignored. The new mute value is
        /// stored only when OnSaveColorCode runs on close.
        /// </summary>
        private void CSTCheckBox_OnCheckedChanged(string checkId, bool isChecked)
        {
            try
            {
                if (checkId == "MutePlayer")
                {
                    vm.IsPlayerMute = isChecked;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData CSTCheckBox_OnCheckedChanged " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Pushes the complaint popup above this one, passing the name and id now shown; this popup
        /// stays open underneath.
        /// </summary>
        public async void OnReportAbuse(object sender, EventArgs args)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new OtherUserComplaintData(vm.lblUserName, vm.lblUserId), true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData OnReportAbuse " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// async void, so the try/catch here is the only place a failure from the profile request
        /// is handled; the result lands in ObjProfileData whenever the await finishes.
        /// </summary>
        public async void GetProfileData()
        {
            try
            {
                ObjProfileData = await vm.GetProfileDataOnTable(vm.lblUserId);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData-GetProfileData " + ex.Message);
            }
        }

        /// <summary>
        /// Emoji taps close the popup without calling OnSaveColorCode, so colour, tag or mute
        /// changes made in this visit are not stored on this path.
        /// </summary>
        void Handle_EmojiItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                dynamic item = e.Item;
                // Sends a four-element command: the literal "EMOJI", objEmoji, the tapped item's
                // Key and an empty string.
                PopupCommand?.Invoke(new string[]
{ 
                    "EMOJI", 
                    Convert.ToString(objEmoji), 
                    Convert.ToString(item.Key), 
                    "" 
});

                PopupClose?.Invoke();

                // Pops only when the popup stack has an entry; PopAsync is not awaited, so the
                // handler returns before the close animation ends.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowEmojiPopup Handle_EmojiItemTapped " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves first, so the dictionary, the JSON string and the seat broadcast are updated
        /// before listeners hear PopupClose and the page is removed.
        /// </summary>
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                OnSaveColorCode();

                PopupClose?.Invoke();

                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowEmojiPopup OnBtnClosePopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// The six tap handlers each pass a fixed name to SetColors; a name SetColors does not know
        /// changes nothing.
        /// </summary>
        void FirstTap(object sender, EventArgs args)
        {
            SetColors("FirstColor");
        }

        void SecondTap(object sender, EventArgs args)
        {
            SetColors("SecondColor");
        }

        void ThirdTap(object sender, EventArgs args)
        {
            SetColors("ThirdColor");
        }

        void FourthTap(object sender, EventArgs args)
        {
            SetColors("FourthColor");
        }

        void FifthTap(object sender, EventArgs args)
        {
            SetColors("FifthColor");
        }

        void SixthTap(object sender, EventArgs args)
        {
            SetColors("SixthColor");
        }

        /// <summary>
        /// Each tick's opacity is the selection state: tapping a colour toggles its tick, sets the
        /// avatar and code to match, and hides the other five, so at most one is selected. Example:
        /// Tick3 at 1, ThirdTap sets it to 0, avatar AvatarBlack and NoteColorCode "", which clears
        /// the selection.
        /// </summary>
        void SetColors(string StrName)
        {
            try
            {
                if (StrName == "FirstColor")
                {
                    Tick1.Opacity = Tick1.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick1.Opacity == 0 ? "AvatarBlack" : "AvatarPurple";
                    vm.NoteColorCode = Tick1.Opacity == 1 ? vm.FNoteColor : "";
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }
                else if (StrName == "SecondColor")
                {
                    Tick2.Opacity = Tick2.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick2.Opacity == 0 ? "AvatarBlack" : "AvatarSeaGreen";
                    vm.NoteColorCode = Tick2.Opacity == 1 ? vm.SNoteColor : "";
                    Tick1.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }
                else if (StrName == "ThirdColor")
                {
                    Tick3.Opacity = Tick3.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick3.Opacity == 0 ? "AvatarBlack" : "AvatarBlue";
                    vm.NoteColorCode = Tick3.Opacity == 1 ?
 vm.TNoteColor :
 "";
                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }
                else if (StrName == "FourthColor")
                {
                    Tick4.Opacity = Tick4.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick4.Opacity == 0 ? "AvatarBlack" : "AvatarRed";
                    vm.NoteColorCode = Tick4.Opacity == 1 ? vm.FourNoteColor : "";
                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }
                else if (StrName == "FifthColor")
                {
                    Tick5.Opacity = Tick5.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick5.Opacity == 0 ? "AvatarBlack" : "AvatarYellow";
                    vm.NoteColorCode = Tick5.Opacity == 1 ? vm.FifthNoteColor : "";
                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick6.Opacity = 0;
                }
                else if (StrName == "SixthColor")
                {
                    Tick6.Opacity = Tick6.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick6.Opacity == 0 ? "AvatarBlack" : "AvatarGreen";
                    vm.NoteColorCode = Tick6.Opacity == 1 ? vm.SixNoteColor : "";
                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-SetColors " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// All ticks are hidden first, then only the one whose colour equals NoteColorCode is
        /// shown; an empty or unknown code leaves all six hidden, matching GetPlayerAvatar's black
        /// fallback.
        /// </summary>
        void SetSavedValues()
        {
            try
            {
                Tick1.Opacity = 0;
                Tick2.Opacity = 0;
                Tick3.Opacity = 0;
                Tick4.Opacity = 0;
                Tick5.Opacity = 0;
                Tick6.Opacity = 0;
                if (vm.NoteColorCode != "")
                {
                    if (vm.NoteColorCode == vm.FNoteColor) { Tick1.Opacity = 1; }
                    else if (vm.NoteColorCode == vm.SNoteColor) { Tick2.Opacity = 1; }
                    else if (vm.NoteColorCode == vm.TNoteColor) { Tick3.Opacity = 1; }
                    else if (vm.NoteColorCode == vm.FourNoteColor) { Tick4.Opacity = 1; }
                    else if (vm.NoteColorCode == vm.FifthNoteColor) { Tick5.Opacity = 1; }
                    else if (vm.NoteColorCode == vm.SixNoteColor) { Tick6.Opacity = 1; }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorNotePopup-SetSavedValues " + ex.Message.ToString());
            }
        }

        public void ListConvertToJson()
        {
            try
            {
                // Serializes the whole dictionary, not just this player, into the PlayerNoteData
                // string.
                SettingsImplementationChanges.PlayerNoteData = JsonConvert.SerializeObject(SettingsImplementationChanges.ObjPlayerNote);

                // Payload order is seat number, colour code, user id; receivers of
                // "SetPlayerNoteColor" rely on these positions, and Application.Current must be an
                // App for the cast to succeed.
                string[] StrSeatData = new string[3];
                StrSeatData[0] = SeatNo.ToString();
                StrSeatData[1] = vm.NoteColorCode;
                StrSeatData[2] = vm.lblUserId.ToString();

                MessagingCenter.Send((App)Application.Current, "SetPlayerNoteColor", StrSeatData);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorNotePopup-ListConvertToJson " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Resets the career figures on the shared vm and drops the details object; OnAppearing
        /// creates a new one on the next visit. Nothing here saves the note.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
            vm.Career_VIPI = 0;
            vm.Career_TotalHands = "0";
            vm.Career_TotalGames = "0";
            ObjPlayerDetails = null;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false does not consume the back button, leaving it to its default
            // handling; that path does not run OnSaveColorCode.
            return false;
        }

        #region IDisposable

        private bool disposed = false;

        ~ShowOtherProfileData()
        {
            // Passes false so the finalizer never touches the managed handle, which may already
            // have been finalized.
            Dispose(false);
        }

        /// <summary>  
        /// This method is called publicly to dispose the class.  
        /// </summary>  
        public void Dispose()
        {
            Dispose(true);

            // Once resources are released here, the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        /// <summary>  
        /// This method will remove references, unregister any event handlers and dispose any other   
        /// disposable objects within the passed in object.  
        /// </summary>  
        /// <param name="disposing"></param>  
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes every call after the first a no-op, so Dispose can be called more
            // than once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }

        #endregion IDisposable
    }
}
