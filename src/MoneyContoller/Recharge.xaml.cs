using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.MoneyContoller
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Recharge : ContentPage
    {
        public Recharge()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the page.
        /// </summary>
        async void OnBtnClose(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Recharge-OnBtnClose " + ex.Message);
            }
        }
    }
}
