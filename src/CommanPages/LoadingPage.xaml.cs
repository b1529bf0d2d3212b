using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CommanPages
{
    /// <summary>
    /// The busy overlay shown over a page while it waits for the server.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : ContentView
    {
        public LoadingPage()
        {
            InitializeComponent();
        }
    }
}
