/*
 * Shows a tappable grid of winning-text colors taken from a ProfilePageViewModel and reports the
 * chosen color through an event. The constructor binds the view model, builds the XAML, then loads
 * the list. A tap marks one item with ImageOpacity2 = 1 and clears the rest, then raises
 * WinningColorCommand with that item's BackColor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Media;
using Android.OS;
using Android.Runtime;
using DLToolkit.Forms.Controls;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Menu
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class WinningTextColorPicker : Xamarin.Forms.ContentView
	{
        //Global Vars
        ProfilePageViewModel vm = new ProfilePageViewModel();
        #region Events

        /// <summary>
        /// Receives the selected BackColor; the null-conditional invoke lets a tap pass with no
        /// subscribers.
        /// </summary>
        public event WinningTextColorCommandDelegate WinningColorCommand;
        #endregion

        public WinningTextColorPicker()
        {
            //Base.Binding Context
            this.BindingContext = vm;
			InitializeComponent();
            // Must follow InitializeComponent, because it assigns to ColorItemList, which the XAML
            // creates.
            GetWTColorList();
        }
        /// <summary>
        /// The constructor doesn't await this, so items appear only once ShowWinningTextColorList
        /// completes.
        /// </summary>
        public async void GetWTColorList(string color = null)
        {
          await vm.ShowWinningTextColorList(color);
            ColorItemList.FlowItemsSource = vm._ChooseWinningTextColor;
        }

        /// <summary>
        /// Called on singletap-item command of FlowlistView
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null) // Called when list is empty
                    return;
                ColorTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WinningTextColorPicker-ItemTapped " + ex.Message.ToString());
            }
        }
        private void ColorTapped(object ObjTemp)
        {
            try
            {
                // Clearing every item first keeps exactly one item at opacity 1, making the
                // selection single-choice.
                foreach (var item in vm._ChooseWinningTextColor)
                {
                    item.ImageOpacity2 = 0;
                }
                ((dynamic)ObjTemp).ImageOpacity2 = 1;
                List<string> _SoundIdList;
                List<string> _ColorList;
                // Both queries use the same filter. Tapping the third item yields one entry in
                // each list, so _ColorList[0] is that item's BackColor.
                _SoundIdList = vm._ChooseWinningTextColor
                    .Where(x => x.ImageOpacity2 == 1)
                    .Select(x => x.SoundID)
                    .ToList();
                _ColorList = vm._ChooseWinningTextColor
                   .Where(x => x.ImageOpacity2 == 1)
                   .Select(x => x.BackColor)
                   .ToList();
                if (_SoundIdList.Count > 0)
                {
                    vm.SelectedWinningTextColor = _ColorList[0];
                    this.WinningColorCommand?.Invoke(vm.SelectedWinningTextColor);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a tapped object lacking ImageOpacity2, is only logged.
                ModCommon.TraceLog("Error WinningTextColorPicker-BankListItemTapped " + ex.Message.ToString());
            }
        }

    }
}
