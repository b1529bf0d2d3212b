using System;
using System.Globalization;
using System.IO;
using System.Threading;
using DeviceStandIn;
using GameServerStandIn;
using MisaZa;
using MisaZa.UtilityClasses;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MisaZa.Tests
{
    /// <summary>
    /// A fresh phone for one test: its own settings folder and game server, the app launched as Device launches it.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        public GameServer Server { get; }

        readonly SynchronizationContext runnersContext = SynchronizationContext.Current;

        readonly StringWriter log = new StringWriter();
        readonly System.Diagnostics.TraceListener listener;

        public Phone(bool languageChosen = true)
        {
            listener = new System.Diagnostics.TextWriterTraceListener(log);
            System.Diagnostics.Trace.Listeners.Add(listener);
            var data = Path.Combine(Path.GetTempPath(), "misaza-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
            Server = Screen.Server = GameServer.Start();
            Environment.SetEnvironmentVariable("MISAZA_SOCKET", Server.SocketAddress);
            Environment.SetEnvironmentVariable("MISAZA_BASE_URL", Server.BaseUrl);
            if (languageChosen)
            {
                SettingsImplementationChanges.Lang = "en";
                SettingsImplementationChanges.ShowLangPopup = "NO";
            }
            Android.App.Activity.Launch(typeof(MainActivity));
            Program.Settle();
        }

        public Page Page => Xamarin.Forms.Platform.Android.FormsAppCompatActivity.VisiblePage;

        public T Find<T>(string name) where T : Element => (T)Screen.Find(name);

        /// <summary>Runs a typed touch as Device does and waits until the app is idle.</summary>
        public void Run(string touch)
        {
            Assert.Null(Screen.Run(touch));
            Program.Settle();
        }

        public void Until(Func<bool> condition) => Assert.True(Forms.RunUntil(condition, 10000), "timed out");

        /// <summary>Signs in as the first player of the data file and waits for the home page.</summary>
        public void SignIn(string email = "player1@misaza.test", string password = "secret1")
        {
            Run("type txtEmail " + email);
            Run("type txtPassword " + password);
            Run("tap lblSignIn");
            if (!Forms.RunUntil(() => App.objMainUserViewModel.PlayerChip > 0, 10000))
                throw new Exception("sign-in timed out: page " + Page + ", message " + Find<Label>("lblLoginMessage")?.Text + ", connected "
                    + App.objMainUserViewModel.objAsyncSocketClient.IsConnected + ", server " + Server.SocketAddress + " / app " + ModCommon.SocketAddress + ", server got: " + string.Join(" / ", Server.Received) + ", log: " + log);
        }

        public void Dispose()
        {
            // A table page left open would go on hearing the next test's table messages.
            MisaZa.Views.GameTables.MultiGameTable.Current?.Page?.Dispose();
            App.objMainUserViewModel.CloseSocketConnection();
            Server.Dispose();
            SynchronizationContext.SetSynchronizationContext(runnersContext);
            System.Diagnostics.Trace.Listeners.Remove(listener);
        }
    }
}
