using MisaZa.UtilityClasses;
using System;
using System.Globalization;
using Xamarin.Forms;

namespace MisaZa.WebConnection
{
    /// <summary>
    /// Hands each reply line of the game server to the view models and the pages that wait for it.
    /// </summary>
    public static class ReplyDispatcher
    {
        /// <summary>
        /// Reads one tab-separated reply line on the main thread.
        /// </summary>
        public static void Dispatch(string line)
        {
            try
            {
                string[] f = line.Split('\t');
                var user = App.objMainUserViewModel;
                switch (f[0])
                {
                    case "LOGIN":
                        if (f[1] == "OK")
                        {
                            user.UserId = f[2];
                            user.UserEmail = f[3];
                            user.SkinID = int.Parse(f[4], CultureInfo.InvariantCulture);
                            user.IsEmailVerified = f[5] == "1";
                            user.ProfileImageSource = f[6];
                            user.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
                            MessagingCenter.Send(App.CurrentApp, "LoginSuccess");
                        }
                        else
                        {
                            MessagingCenter.Send(App.CurrentApp, "LoginFailed", f.Length > 2 ? f[2] : "");
                        }
                        break;
                    case "CREDITINFO":
                        user.PlayerChip = double.Parse(f[1], CultureInfo.InvariantCulture);
                        user.PlayerTourneyChips = f[2];
                        user.VIPChips = f[3];
                        break;
                    case "LOGOUT":
                        user.LogoutReply?.TrySetResult(true);
                        break;
                    case "JOINTABLE":
                        if (f[1] == "OK")
                        {
                            ModCommon.ImplemultiTable.NotifyMultiGameTableControl(new { tableid = f[2], IsTable = true, Tournamentid = "" });
                            if (!ModCommon.IsGameTableOpen)
                                MessagingCenter.Send<App, bool>(App.CurrentApp, "ShowTableGameTable", true);
                            MessagingCenter.Send<App, string[]>(App.CurrentApp, "GameTableReply", f);
                        }
                        else
                        {
                            MessagingCenter.Send<App, string>(App.CurrentApp, "JoinTableFailed", f.Length > 3 ? f[3] : "");
                        }
                        break;
                    case "TABLEINFO":
                    case "SEATS":
                    case "HANDSTART":
                    case "ACTION":
                    case "TURN":
                    case "ROUNDEND":
                    case "TABLEACTION":
                    case "TOURNEYOFFER":
                    case "REBUY":
                    case "ADDON":
                    case "ICMDEAL":
                    case "TOURNEYRESULT":
                    case "DISCONNECTED":
                        // The game table's messages (and the loss of the connection) go to the open table page.
                        MessagingCenter.Send<App, string[]>(App.CurrentApp, "GameTableReply", f);
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ReplyDispatcher-Dispatch " + ex.Message);
            }
        }
    }
}
