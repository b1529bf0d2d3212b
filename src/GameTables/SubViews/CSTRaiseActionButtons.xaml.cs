using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>The raise panel: the big-blind presets 2X to 6X and the Raise button with the amount to raise to.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CSTRaiseActionButtons : ContentView
    {
        public event ButtonClickDelegate OnButtonClickEventNew;
        public event ButtonClickDelegate OnRaiseButtonClickEvent;

        public CSTRaiseActionButtons()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the amount the Raise button sends.
        /// </summary>
        public void SetAmount(double Amount)
        {
            btnRaise.ButtonText = "Raise " + Amount.ToString(CultureInfo.InvariantCulture);
        }

        void OnPresetClicked(string ButtonType, double ButtonValue)
        {
            OnRaiseButtonClickEvent?.Invoke(ButtonType, ButtonValue);
        }

        void OnRaiseClicked(string ButtonType, double ButtonValue)
        {
            OnButtonClickEventNew?.Invoke(ButtonType, ButtonValue);
        }
    }
}
