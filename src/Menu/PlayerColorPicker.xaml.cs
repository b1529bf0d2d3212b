using System;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Menu
{
    /// <summary>
    /// The player-chat colour picker: a grid of swatches with the saved one ticked.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerColorPicker : ContentView
    {
        public event PlayerColorCommandDelegate PlayerColorCommand;
        ProfilePageViewModel vm = new ProfilePageViewModel();

        public PlayerColorPicker()
        {
            BindingContext = vm;
            InitializeComponent();
            GetPColorList();
        }

        /// <summary>
        /// Shows the colours.
        /// </summary>
        public async void GetPColorList()
        {
            try
            {
                await vm.ShowPlayerColorList();
                PlayerColorItemList.FlowItemsSource = vm._ChoosePlayerColor;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorPicker-GetPColorList " + ex.Message);
            }
        }

        /// <summary>
        /// Ticks the tapped colour and tells the host.
        /// </summary>
        void ColorItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item is ChooseColor picked)
                {
                    vm._ChoosePlayerColor.ForEach(item => item.ImageOpacity2 = 0);
                    picked.ImageOpacity2 = 1;
                    vm.SelectedPlayerColor = picked.BackColor;
                    PlayerColorCommand?.Invoke(vm.SelectedPlayerColor);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorPicker-ColorItemTapped " + ex.Message);
            }
        }
    }
}
