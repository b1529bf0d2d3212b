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
    }
}
