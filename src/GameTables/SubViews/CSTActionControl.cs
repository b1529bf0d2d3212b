using Xamarin.Forms;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>The action control strip of the table; it reports its buttons through OnButtonClickEvent.</summary>
    public class CSTActionControl : ContentView
    {
        public event ButtonClickDelegate OnButtonClickEvent;

        public bool IsTourney { get; set; }
    }
}
