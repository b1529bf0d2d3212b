/*
 * Chat settings popup for the dealer, player and winning-text colours, the font size and whether
 * emoticons are off. Each time it appears it hooks the picker events, binds its view model and
 * loads the stored values from SettingsImplementationChanges. Picks and the emoticon tick change
 * only the view model and the tick images; nothing is stored until Save or Reset. The Check
 * image's opacity is itself the emoticon flag and is read back when storing. Only one picker slide
 * is open at a time, and choosing a colour closes them all.
 */
using System;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Profile;
using MisaZa.Views.ActionButton;
using MisaZa.Views.Menu;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace MisaZa.Views.Profile
{
    public partial class ChatSettingPopup
    {
        #region Fields
        Label lblchatheader, lblDealerchat, lblPlayerchat, lblWinText, lblfontsize, lblDisableEmo;
        Image ImgClosePopup, ImgFooterBG, Check, Uncheck, resetImage;
        RoundedBox DealerChatPicker, PlayerChatPicker, WinningTextPicker, FontSizePicker;
        DealerColorPicker ColorPickerSlide1;
        PlayerColorPicker ColorPickerSlide2;
        WinningTextColorPicker ColorPickerSlide3;
        FontSizeSlide FontSizeSLide;
        SubmitImage LblBack, lblSaveButton;

        public bool IsPageOpen;
        /// <summary>
        /// One view model per popup instance, kept across openings; ShowSettings overwrites its
        /// values each time.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        #endregion

        /// <summary>
        /// Shows the saved chat settings with every picker closed.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Removing each handler before adding it keeps a single subscription, since
                // OnAppearing runs every time the popup shows. Without this, one pick would run
                // the handler several times.
                ColorPickerSlide1.DealerColorCommand -= DealerColorCommand;
                ColorPickerSlide1.DealerColorCommand += DealerColorCommand;
                ColorPickerSlide2.DealerColorCommand -= PlayerColorCommand;
                ColorPickerSlide2.DealerColorCommand += PlayerColorCommand;
                ColorPickerSlide3.WinningColorCommand -= WinningColorCommand;
                ColorPickerSlide3.WinningColorCommand += WinningColorCommand;
                BindingContext = vm;
                // Loads the last stored values, so unsaved picks from an earlier opening are
                // dropped.
                ShowSettings(SettingsImplementationChanges.DealerChatColor, SettingsImplementationChanges.PlayerChatColor,
                    SettingsImplementationChanges.WinningTextColor, SettingsImplementationChanges.ChatFontSize, SettingsImplementationChanges.IsDisableEmoticons);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnAppearing " + ex.Message);
            }
        }

        /// <summary>
        /// Puts the given chat settings on the screen.
        /// </summary>
        void ShowSettings(string dealerColor, string playerColor, string winningColor, string fontSize, bool disableEmo)
        {
            vm.SelectedDealerColor = dealerColor;
            vm.SelectedPlayerColor = playerColor;
            vm.SelectedWinningTextColor = winningColor;
            vm.ChatFontSizeText = fontSize;
            // Each slide is loaded with the same value as the view model, so both start out in
            // agreement.
            ColorPickerSlide1.GetDColorList(dealerColor);
            ColorPickerSlide2.GetDColorList(playerColor);
            ColorPickerSlide3.GetWTColorList(winningColor);
            FontSizeSLide.FontSizeViewLoad(fontSize);
            // Check and Uncheck are shown by opacity, one at 1 and the other at 0. Check at 1
            // means emoticons are disabled.
            Check.Opacity = disableEmo ? 1 : 0;
            Uncheck.Opacity = disableEmo ? 0 : 1;
            // Every slide starts closed.
            HideAllSlides(null, EventArgs.Empty);
        }

        /// <summary>
        /// Stores the chat settings shown.
        /// </summary>
        void StoreSettings()
        {
            SettingsImplementationChanges.DealerChatColor = vm.SelectedDealerColor;
            SettingsImplementationChanges.PlayerChatColor = vm.SelectedPlayerColor;
            SettingsImplementationChanges.WinningTextColor = vm.SelectedWinningTextColor;
            SettingsImplementationChanges.ChatFontSize = vm.ChatFontSizeText;
            // The exact comparison with 1 holds because this class only ever sets the opacity to 0
            // or 1.
            SettingsImplementationChanges.IsDisableEmoticons = Check.Opacity == 1;
        }

        /// <summary>
        /// Opens one picker slide (or closes it when it is open) and closes the others.
        /// </summary>
        void ToggleSlide(View slide)
        {
            try
            {
                // The slide's state must be read before HideAllSlides runs. Otherwise every slide
                // would look closed, and tapping an open slide would reopen it instead of closing
                // it.
                bool open = !slide.IsVisible;
                HideAllSlides(null, EventArgs.Empty);
                slide.IsVisible = open;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-ToggleSlide " + ex.Message);
            }
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }

        void HideAllSlides(object sender, EventArgs args)
        {
            ColorPickerSlide1.IsVisible = ColorPickerSlide2.IsVisible = ColorPickerSlide3.IsVisible = FontSizeSLide.IsVisible = false;
        }

        /// <summary>
        /// Puts back and stores the default chat settings.
        /// </summary>
        void ResetSetting(object sender, EventArgs args)
        {
            try
            {
                // Applies the defaults on screen and then stores them at once, so Reset takes
                // effect without Save and leaves the popup open.
                ShowSettings("#FFFFFF", "#F7C639", "#4CAF50", "Medium", false);
                StoreSettings();
                CustomToast.ShortMessage("Chat settings Reset successfully!!!");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-ResetSetting " + ex.Message);
            }
        }

        void OnDealerChatPicker(object sender, EventArgs args) => ToggleSlide(ColorPickerSlide1);

        void OnPlayerChatPicker(object sender, EventArgs args) => ToggleSlide(ColorPickerSlide2);

        void OnWinningTextPicker(object sender, EventArgs args) => ToggleSlide(ColorPickerSlide3);

        void OnFontSizePicker(object sender, EventArgs args) => ToggleSlide(FontSizeSLide);

        /// <summary>
        /// Ticks or unticks "disable emoticons".
        /// </summary>
        void OnDisableEmo(object sender, EventArgs args)
        {
            try
            {
                // Flips the tick based on its current opacity; the change is stored only by Save
                // or Reset.
                bool disable = Check.Opacity != 1;
                Check.Opacity = disable ? 1 : 0;
                Uncheck.Opacity = disable ? 0 : 1;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnDisableEmo " + ex.Message);
            }
        }

        void DealerColorCommand(string color)
        {
            // A colour pick sets only the view model; the stored value changes on Save.
            vm.SelectedDealerColor = color;
            HideAllSlides(null, EventArgs.Empty);
        }

        void PlayerColorCommand(string color)
        {
            vm.SelectedPlayerColor = color;
            HideAllSlides(null, EventArgs.Empty);
        }

        void WinningColorCommand(string color)
        {
            vm.SelectedWinningTextColor = color;
            HideAllSlides(null, EventArgs.Empty);
        }

        void FontSizeCommand(string size)
        {
            vm.ChatFontSizeText = size;
            HideAllSlides(null, EventArgs.Empty);
        }

        /// <summary>
        /// Cancel closes without storing, so picks made since opening are lost; the next opening
        /// reloads the stored values.
        /// </summary>
        void CancelHandle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            ClosePopup();
        }

        /// <summary>
        /// Saves the chat settings and closes.
        /// </summary>
        void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // Stores first; if storing throws, the popup stays open and the error is only
                // logged.
                StoreSettings();
                CustomToast.ShortMessage("Chat settings saved successfully!!!");
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-Handle_TouchCompleted " + ex.Message);
            }
        }

        void ClosePopup()
        {
            // The pop runs only when some popup is on the stack, and it is not awaited.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                PopupNavigation.Instance.PopAsync();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Cleared however the popup leaves the screen: Save, Cancel or the close button.
            IsPageOpen = false;
        }
    }
}
