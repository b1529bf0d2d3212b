using MisaZa.UtilityClasses;
using MisaZa.Views.Cashier;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.Lobby
{
    /// <summary>
    /// The home page once signed in: it opens the app's pages.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTabPage : ContentPage
    {
        public MainTabPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        /// <summary>
        /// Opens the cashier.
        /// </summary>
        async void OnCashierClicked(object sender, EventArgs e)
        {
            try
            {
                await Navigation.PushModalAsync(new NavigationPage(new CashierHomePage()));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainTabPage-OnCashierClicked " + ex.Message);
            }
        }
    }
}
