using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.MoneyContoller
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Withdraw : ContentPage
    {
        public Withdraw()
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
                ModCommon.TraceLog("Error Withdraw-OnBtnClose " + ex.Message);
            }
        }
    }
}
