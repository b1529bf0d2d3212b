/*
 * A popup that asks the user to confirm leaving a tournament. On confirm it sends an unregister
 * command and a credit query through the app's shared socket client, raises TournyRegisterCommand
 * for listeners, then closes itself. The back button also raises the event.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MisaZa.ViewModels.Tournament;


namespace MisaZa.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnregisterTournament : Rg.Plugins.Popup.Pages.PopupPage
    {
        public event RegisterCommandDelegate TournyRegisterCommand;

        TournamentViewModel vm;
        public bool IsPageOpen;

        public UnregisterTournament(dynamic tempObj)
        {

            // The tournament id comes straight from the constructor argument, and the view model
            // is bound before the XAML loads.
            vm = new TournamentViewModel(0);
            vm.TourID = tempObj;
            BindingContext = vm;
            InitializeComponent();

        }

       

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            // The close only happens when some popup is on the stack, and the pop is not awaited.
            if(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                                                    
        }
       
        private async void OnConfirm(object sender, EventArgs args)
        {
            
            try
            {
                // When SendCommand is null nothing is sent, no event fires and the popup stays
                // open.
                if(App.objMainUserViewModel.objAsyncSocketClient.SendCommand != null)
                {
                    // Fields are tab-separated and the line ends with a newline. A TourID of 12
                    // gives "UNREGISTERPLAYER\t12\tM\n".
                    var sendmsg = string.Format("UNREGISTERPLAYER\t{0}\t{1}\n", vm.TourID, "M");
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(sendmsg);

                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));

                    TournyRegisterCommand?.Invoke();
                    if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                    
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed, so the popup stays open.
                UtilityClasses.ModCommon.TraceLog("Error Tournament-OnConfirmButtonnClick " + ex.Message);
            }
            
        }

        protected override bool OnBackButtonPressed()
        {
            TournyRegisterCommand?.Invoke();
            // Returning false lets the default back handling go ahead after listeners are
            // notified.
            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

    }

}
