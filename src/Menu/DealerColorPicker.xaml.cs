/*
 * Shows a tappable list of dealer colors loaded from a profile view model and reports the chosen
 * one. A tap marks only that item with ImageOpacity2 set to 1, stores its BackColor as the view
 * model's SelectedDealerColor and raises DealerColorCommand with it.
 */
using System;
using System.Linq;
using DLToolkit.Forms.Controls;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DealerColorPicker : ContentView
    {
        public event DealerColorCommandDelegate DealerColorCommand;
        ProfilePageViewModel vm = new ProfilePageViewModel();
     
        public DealerColorPicker()
        {
            // Set before InitializeComponent so XAML bindings resolve against vm.
            BindingContext = vm;
            InitializeComponent();
            GetDColorList();
        }

        public async void GetDColorList(string color = null)
        {
            // The constructor does not wait for this, so the list source is filled in once loading
            // finishes.
            await vm.ShowDealerColorList(color);
            ColorItemList.FlowItemsSource = vm._ChooseDealerColor;
        }

        void ColorItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                {
                    return;
                }
                ColorTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());
            }
        }

        void ColorTapped(dynamic ObjTemp)
        {
            try
            {
                foreach (var item in vm._ChooseDealerColor)
                {
                    item.ImageOpacity2 = 0;
                }

                ObjTemp.ImageOpacity2 = 1;

                var Sound = vm._ChooseDealerColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList();
                var backcolor = vm._ChooseDealerColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.BackColor).ToList();
                // Both lists use the same filter, so a nonzero count means backcolor[0] exists; a
                // tapped item outside the list selects nothing and raises no event.
                if (Sound.Count > 0)
                {
                    vm.SelectedDealerColor = backcolor[0];
                    DealerColorCommand?.Invoke(vm.SelectedDealerColor);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BankListItemTapped " + ex.Message.ToString());
            }
        }
    }
}
