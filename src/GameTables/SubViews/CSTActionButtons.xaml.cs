using MisaZa.UtilityClasses;
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>The player's action panel: Fold, Check and Call, as the turn allows.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CSTActionButtons : ContentView
    {
        public event ButtonClickDelegate OnButtonClickEvent;

        public CSTActionButtons()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the buttons of the turn's action type ("F,K,B", "F,K,R", "F,L,R" or "F,L") and the amount to call.
        /// </summary>
        public void ShowActions(string ActionType, double CallAmount)
        {
            try
            {
                btnCheck.IsVisible = ActionType.Contains("K");
                btnCall.IsVisible = ActionType.Contains("L");
                btnCall.ButtonText = "Call " + CallAmount.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTActionButtons-ShowActions " + ex.Message);
            }
        }

        void OnActionClicked(string ButtonType, double ButtonValue)
        {
            OnButtonClickEvent?.Invoke(ButtonType, ButtonValue);
        }
    }
}
