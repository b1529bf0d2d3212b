/*
 * Asks the web API for the signed-in player's table in a running tournament and passes the
 * returned card to the multi-table control. It then sends the "ShowTableGameTable" message, but
 * only when the game table page isn't already open. The method is async void, so callers can't
 * await it or see its failures; every exception is caught and written to the trace log.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MisaZa.UtilityClasses;
using MisaZa.ViewModels.Lobby;
using MisaZa.WebCall;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;

namespace MisaZa.ViewModels.CommanPages
{
    /// <summary>
    /// The view model of the common pages.
    /// </summary>
    public class CommonPagesViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Asks the server for the player's table in a running tournament and opens it on the game table.
        /// </summary>
        public async void GetRunningTourneyData(string tournamentId)
        {
            try
            {
                string reply = await WebServiceCall.GetDataFromAPI("GetRunningTourneyData", new { Email = App.objMainUserViewModel.UserEmail, TournamentId = tournamentId });
                var table = JsonConvert.DeserializeObject<GameLobbyViewModel.ActiveTableTabModel>(reply);
                // A null reply or a card without a table id ends the call silently, with nothing
                // opened.
                if (table == null || string.IsNullOrEmpty(table.tableid))
                    return;
                ModCommon.ImplemultiTable.NotifyMultiGameTableControl(table);
                if (!ModCommon.IsGameTableOpen)
                {
                    MessagingCenter.Send<App, bool>(App.CurrentApp, "ShowTableGameTable", true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CommonPagesViewModel-GetRunningTourneyData " + ex.Message);
            }
        }
    }
}
