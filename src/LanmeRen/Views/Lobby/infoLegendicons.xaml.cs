/*
 * Reusable content view whose layout is defined in XAML compiled at build time.
 */
namespace LanmeRen.Views.Lobby {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class infoLegendicons : global::Xamarin.Forms.ContentView {

        public infoLegendicons() {
            // Builds the XAML-declared elements; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
