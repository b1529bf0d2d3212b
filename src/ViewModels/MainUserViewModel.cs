using MisaZa.UtilityClasses;
using MisaZa.WebConnection;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace MisaZa.ViewModels
{
    /// <summary>
    /// The signed-in user and the connection to the game server.
    /// </summary>
    public class MainUserViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public AsyncSocketClient objAsyncSocketClient { get; } = new AsyncSocketClient();

        private string _UserEmail = "";
        public string UserEmail { get => _UserEmail; set { _UserEmail = value; OnPropertyChanged(); OnPropertyChanged(nameof(UserEmailID)); } }
        public string UserEmailID => UserEmail;
        public string UserId { get; set; } = "";
        public string Password { get; set; } = "";
        public int SkinID { get; set; }
        public bool IsEmailVerified { get; set; }
        public string UserWalletID { get; set; } = "NOT FOUND";
        public string AdminWalletID { get; set; } = "NOT FOUND";

        private string _ProfileImageSource = "";
        public string ProfileImageSource { get => _ProfileImageSource; set { _ProfileImageSource = value; OnPropertyChanged(); } }

        private double _PlayerChip;
        public double PlayerChip
        {
            get => _PlayerChip;
            set { _PlayerChip = value; OnPropertyChanged(); OnPropertyChanged(nameof(PlayerChipDisplay)); }
        }
        public string PlayerChipDisplay => PlayerChip.ToString("N0", CultureInfo.InvariantCulture);

        private string _PlayerTourneyChips = "0";
        public string PlayerTourneyChips { get => _PlayerTourneyChips; set { _PlayerTourneyChips = value; OnPropertyChanged(); } }

        private string _VIPChips = "0";
        public string VIPChips { get => _VIPChips; set { _VIPChips = value; OnPropertyChanged(); } }

        internal TaskCompletionSource<bool> LogoutReply;

        /// <summary>"UPDATE" or "MAINTANANCE" when the sign-in reply asks for it, else empty.</summary>
        public string AppVersionStatus { get; set; } = "";

        /// <summary>
        /// Connects again after the connection dropped (once a second, a minute at most) and signs the user in
        /// again; gives up when the app closes the connection itself. Tells whether the connection is back.
        /// </summary>
        public async Task<bool> Reconnect()
        {
            try
            {
                int closes = objAsyncSocketClient.CloseCount;
                for (int i = 0; i < 60; i++)
                {
                    await Task.Delay(1000);
                    if (objAsyncSocketClient.CloseCount != closes)
                        return false;
                    if (await objAsyncSocketClient.ConnectAsync())
                    {
                        if (UserEmail != "")
                            objAsyncSocketClient.SendCommand.Execute("LOGIN\t" + UserEmail + "\t" + Password + "\n");
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel-Reconnect " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Logs the user out on the server and waits for its answer (three seconds at most).
        /// </summary>
        public async Task SendLogout()
        {
            try
            {
                if (!objAsyncSocketClient.IsConnected)
                    return;
                LogoutReply = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                objAsyncSocketClient.SendCommand.Execute("LOGOUT\n");
                await Task.WhenAny(LogoutReply.Task, Task.Delay(3000));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel-SendLogout " + ex.Message);
            }
        }

        /// <summary>
        /// Closes the connection to the game server.
        /// </summary>
        public void CloseSocketConnection()
        {
            objAsyncSocketClient.Close();
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
