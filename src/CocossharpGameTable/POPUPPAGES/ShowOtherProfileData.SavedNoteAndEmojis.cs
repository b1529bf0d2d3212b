/*
 * Fills the profile popup's view model from a player's saved note and builds the item template for
 * the emoji list. GetPlayerCodeData looks up the viewed user's id in the shared saved-notes store.
 * When a note is found, it copies the colour, mute flag and tag text into the view model and sets
 * IsExists; otherwise it resets those fields to empty defaults. CreateEmojiItemTemplate returns a
 * one-cell grid whose image binds to each item's Value.
 */
using DLToolkit.Forms.Controls;
using MisaZa.Helpers;
using MisaZa.Models;
using MisaZa.UtilityClasses;
using MisaZa.Views.GameTables.SubViews;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ModernHttpClient;
using System.Net.Http;
using Xamarin.Forms.Xaml;
using Xamarin.RangeSlider;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class ShowOtherProfileData : PopupPage
    {
        public async Task GetPlayerCodeData()
        {
            try
            {
                // The lookup uses vm.lblUserId, so that id must be set before this runs; IsExists
                // records which branch was taken.
                if (SettingsImplementationChanges.ObjPlayerNote.ContainsKey(vm.lblUserId))
                {
                    IsExists = true;
                    PlayerNoteDetails ObjUserNote = SettingsImplementationChanges.ObjPlayerNote[vm.lblUserId];
                    vm.NoteColorCode = ObjUserNote.PlayerColorCode;
                    
                    // An empty colour code means no colour was saved, so the colour falls back to
                    // Transparent instead of being parsed as hex.
                    if (vm.NoteColorCode != "")
                    {
                        vm.PlayerCodeColor = Xamarin.Forms.Color.FromHex(vm.NoteColorCode);
                    }
                    else
                    {
                        vm.PlayerCodeColor = Xamarin.Forms.Color.Transparent;
                    }
                    // The chained assignment sets both the mute checkbox and the view model from
                    // the saved flag.
                    vm.IsPlayerMute = chkMutePlayer.IsChecked = ObjUserNote.IsMutePlayer;
                    if (ObjUserNote.PlayerTagText != "")
                    {
                        vm.TagText = ObjUserNote.PlayerTagText;
                    }
                    else
                    {
                        vm.TagText = "";
                    }

                }
                else
                {
                    // With no saved note, every field is reset so no earlier values remain on the
                    // view model.
                    IsExists = false;
                    vm.NoteColorCode = "";
                    vm.PlayerCodeColor = Xamarin.Forms.Color.Transparent;
                    vm.TagText = "";
                    vm.IsPlayerMute = chkMutePlayer.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with message and stack trace and then swallowed, so callers
                // awaiting this never see a fault.
                ModCommon.TraceLog("Error ShowOtherProfileData GetPlayerCodeData " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        #region Emoji item template
        private static DataTemplate CreateEmojiItemTemplate()
        {
            // The factory runs once per created cell, giving each item its own grid and image.
            return new DataTemplate(() =>
            {
                Grid itemGrid = new Grid();
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });

                Image emojiImage = new Image { Margin = new Thickness(5) };
                Grid.SetRow(emojiImage, 0);
                Grid.SetColumn(emojiImage, 0);
                // The image binds to each item's Value property, which must therefore yield an
                // image source.
                emojiImage.SetBinding(Image.SourceProperty, "Value");

                itemGrid.Children.Add(emojiImage);
                return itemGrid;
            });
        }
        #endregion
    }
}
