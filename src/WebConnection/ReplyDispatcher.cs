/*
 * Routes each reply line from the game server to the rest of the app. Dispatch splits the line on
 * tabs and switches on its first field. Login and credit replies write into
 * App.objMainUserViewModel, and some of them send a CREDITINFO command back through its socket
 * client. Most replies become MessagingCenter messages sent from App.CurrentApp for the pages to
 * pick up. A DISCONNECTED line puts up the NoInternetView popup, kept in the static
 * noInternetPage, and starts a reconnect that removes the popup if it succeeds.
 */
using MisaZa.UtilityClasses;
using MisaZa.ViewModels;
using MisaZa.Views.CommanPages;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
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
                // Fields are read by position, so a reply with fewer fields than its case reads
                // throws IndexOutOfRangeException, which the catch at the end logs.
                string[] f = line.Split('\t');
                var user = App.objMainUserViewModel;
                switch (f[0])
                {
                    case "LOGIN":
                        // f[1] is "OK" on success. Then f[2] to f[6] are the user id, e-mail, skin
                        // id (parsed with invariant culture), "1" for a verified e-mail, and the
                        // profile image.
                        if (f[1] == "OK")
                        {
                            user.UserId = f[2];
                            user.UserEmail = f[3];
                            user.SkinID = int.Parse(f[4], CultureInfo.InvariantCulture);
                            user.IsEmailVerified = f[5] == "1";
                            user.ProfileImageSource = f[6];
                            // The status is set only when there are at least nine fields. f[8] ==
                            // "1" gives "MAINTANANCE" before any version check. Otherwise f[7] is
                            // compared with System.Version, so "1.2.0" against "1.1.9" gives
                            // "UPDATE", and an equal or older version gives "". A malformed f[7]
                            // throws, so the remaining login steps, including LoginSuccess, are
                            // skipped.
                            if (f.Length > 8)
                                user.AppVersionStatus = f[8] == "1" ? "MAINTANANCE"
                                    : new Version(f[7]) > new Version(ModCommon.CurrentVersion) ? "UPDATE" : "";
                            // The flag is false unless a tenth field is "1".
                            ModCommon.IsPlayMoneyUser = f.Length > 9 && f[9] == "1";
                            // Asks the server for the balance, whose reply is handled by the
                            // CREDITINFO case. LoginSuccess is sent only after this request has
                            // gone out.
                            user.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
                            MessagingCenter.Send(App.CurrentApp, "LoginSuccess");
                        }
                        else
                        {
                            // The failure reason is f[2], or an empty string when the reply has no
                            // third field.
                            MessagingCenter.Send(App.CurrentApp, "LoginFailed", f.Length > 2 ? f[2] : "");
                        }
                        break;
                    case "CREDITINFO":
                        // Only the cash balance is parsed into a number. Tournament and VIP chips
                        // are stored as the strings received.
                        user.PlayerChip = double.Parse(f[1], CultureInfo.InvariantCulture);
                        user.PlayerTourneyChips = f[2];
                        user.VIPChips = f[3];
                        break;
                    case "REGISTERPLAYER":
                        // After a successful registration the balance is requested again, and
                        // pages hear the tournament id in f[2] plus an ActiveTableList refresh. On
                        // failure the reason is in f[3], not f[2].
                        if (f[1] == "OK")
                        {
                            user.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
                            MessagingCenter.Send<App, string>(App.CurrentApp, "TourneyRegistrationChanged", f[2]);
                            MessagingCenter.Send(App.CurrentApp, "ActiveTableList");
                        }
                        else
                        {
                            MessagingCenter.Send<App, string>(App.CurrentApp, "TourneyRegisterFailed", f[3]);
                        }
                        break;
                    // Unlike registration, a successful unregistration does not request the
                    // balance again, and a failure is shown only as a toast.
                    case "UNREGISTERPLAYER":
                        if (f[1] == "OK")
                        {
                            MessagingCenter.Send<App, string>(App.CurrentApp, "TourneyRegistrationChanged", f[2]);
                            MessagingCenter.Send(App.CurrentApp, "ActiveTableList");
                        }
                        else
                        {
                            CustomToast.ShortMessage(f[3]);
                        }
                        break;
                    case "LOGOUT":
                        // The null-conditional skips this when nothing is waiting for a logout.
                        user.LogoutReply?.TrySetResult(true);
                        break;
                    case "DISCONNECTED":
                        // ReconnectSocket is async void, so Dispatch carries on and the table gets
                        // the line before the reconnect finishes.
                        ShowNoInternetView(true);
                        ReconnectSocket(user);
                        // The open game table hears of it too.
                        MessagingCenter.Send<App, string[]>(App.CurrentApp, "GameTableReply", f);
                        break;
                    case "EMOJI":
                        // EMOJI, tableId, fromSeat, toSeat, key: the table shows the emoji at the seats.
                        MessagingCenter.Send(App.CurrentApp, "ShowEmoji", f);
                        break;
                    case "JOINTABLE":
                        if (f[1] == "OK")
                        {
                            // A table open already only hears its seat (its page asked for it); another one is shown.
                            if (!MisaZa.Views.GameTables.MultiGameTable.Current.OpenTableIds.Contains(f[2]))
                                ModCommon.ImplemultiTable.NotifyMultiGameTableControl(new { tableid = f[2], IsTable = true, Tournamentid = "" });
                            if (!ModCommon.IsGameTableOpen)
                                MessagingCenter.Send<App, bool>(App.CurrentApp, "ShowTableGameTable", true);
                            MessagingCenter.Send<App, string[]>(App.CurrentApp, "GameTableReply", f);
                        }
                        else
                        {
                            // The failure reason is f[3], or empty when the reply is shorter.
                            MessagingCenter.Send<App, string>(App.CurrentApp, "JoinTableFailed", f.Length > 3 ? f[3] : "");
                        }
                        break;
                    // These lines are forwarded unchanged. Any first field not handled by this
                    // switch is ignored.
                    case "TABLEINFO":
                    case "SEATS":
                    case "HANDSTART":
                    case "HOLECARDS":
                    case "BOARD":
                    case "ACTION":
                    case "TURN":
                    case "ROUNDEND":
                    case "HANDEND":
                    case "TABLEACTION":
                    case "TOURNEYOFFER":
                    case "REBUY":
                    case "ADDON":
                    case "ICMDEAL":
                    case "TOURNEYRESULT":
                        // The game table's messages go to the open table page.
                        MessagingCenter.Send<App, string[]>(App.CurrentApp, "GameTableReply", f);
                        break;
                }
            }
            catch (Exception ex)
            {
                // A line that fails to parse is only logged, so no message is sent for it.
                ModCommon.TraceLog("Error ReplyDispatcher-Dispatch " + ex.Message);
            }
        }
    
        /// <summary>
        /// Holds the popup pushed by ShowNoInternetView, or null when none is up.
        /// </summary>
        private static PopupPage noInternetPage;

        /// <summary>
        /// Shows NoInternetView above the screen while the connection is down, and takes it away.
        /// </summary>
        private static void ShowNoInternetView(bool show)
        {
            try
            {
                // A new popup is pushed only when none is held, or the held one's Parent is no
                // longer the application. This stops repeated DISCONNECTED lines from stacking
                // popups.
                if (show && (noInternetPage == null || noInternetPage.Parent != Application.Current))
                {
                    noInternetPage = new PopupPage { Content = new NoInternetView(), CloseWhenBackgroundIsClicked = false };
                    // The push is started without being awaited, so the method returns before the
                    // popup is shown.
                    PopupNavigation.Instance.PushAsync(noInternetPage);
                }
                else if (!show && noInternetPage != null)
                {
                    PopupNavigation.Instance.RemovePageAsync(noInternetPage);
                    // Clearing the field lets the next disconnect push a fresh popup.
                    noInternetPage = null;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ReplyDispatcher-ShowNoInternetView " + ex.Message);
            }
        }

        /// <summary>
        /// Connects again and takes NoInternetView away once the connection is back.
        /// </summary>
        private static async void ReconnectSocket(MainUserViewModel user)
        {
            try
            {
                // If Reconnect returns false, the popup stays up until a later DISCONNECTED line
                // starts another attempt. Since nothing awaits this async void method, exceptions
                // are caught and logged here.
                if (await user.Reconnect())
                    ShowNoInternetView(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ReplyDispatcher-ReconnectSocket " + ex.Message);
            }
        }
    }
}
