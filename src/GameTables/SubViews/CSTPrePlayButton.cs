using Xamarin.Forms;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>The pre-play panel's place on the table (the table wires no action to it).</summary>
    public class CSTPrePlayButton : ContentView
    {
    }
}
