/*
 * Code-behind for a Xamarin.Forms view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.CommanPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetView : ContentView
    {
        public NoInternetView()
        {
            // Builds the XAML-declared child elements.
            InitializeComponent();
        }
    }
}
