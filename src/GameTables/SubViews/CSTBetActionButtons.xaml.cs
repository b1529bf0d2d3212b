using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>The bet panel: the pot-fraction presets and the Bet button with the amount to bet.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CSTBetActionButtons : ContentView
    {
        public event ButtonClickDelegate OnButtonClickEvent;
        public event ButtonClickDelegate OnPotButtonClickEvent;

        public CSTBetActionButtons()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the amount the Bet button sends.
        /// </summary>
        public void SetAmount(double Amount)
        {
            btnBet.ButtonText = "Bet " + Amount.ToString(CultureInfo.InvariantCulture);
        }

        void OnPotClicked(string ButtonType, double ButtonValue)
        {
            OnPotButtonClickEvent?.Invoke(ButtonType, ButtonValue);
        }

        void OnBetClicked(string ButtonType, double ButtonValue)
        {
            OnButtonClickEvent?.Invoke(ButtonType, ButtonValue);
        }
    }
}
