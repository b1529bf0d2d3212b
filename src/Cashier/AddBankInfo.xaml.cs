using MisaZa.UtilityClasses;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddBankInfo : ContentPage
    {
        public AddBankInfo()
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
                ModCommon.TraceLog("Error AddBankInfo-OnBtnClose " + ex.Message);
            }
        }
    }
}
