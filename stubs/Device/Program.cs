// Stand-in of the phone: starts GameServer on loopback, points the app at it, launches MainActivity as Android
// would, prints the screen and reads typed touches from standard input until "quit" or the end of the input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

using GameServerStandIn;
using Xamarin.Forms;

namespace DeviceStandIn
{
    public static class Program
    {
        /// <summary>Runs the main-thread queue until it has been idle a while.</summary>
        public static void Settle(int idleMilliseconds = 150, int maxMilliseconds = 3000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(maxMilliseconds);
            var idleSince = DateTime.UtcNow;
            while (DateTime.UtcNow < end && (DateTime.UtcNow - idleSince).TotalMilliseconds < idleMilliseconds)
                if (Forms.RunPending(10) > 0) idleSince = DateTime.UtcNow;
        }

        public static void Main(string[] args)
        {
            using (var server = GameServer.Start())
            {
                Environment.SetEnvironmentVariable("MISAZA_SOCKET", server.SocketAddress);
                Environment.SetEnvironmentVariable("MISAZA_BASE_URL", server.BaseUrl);
                var log = Path.Combine(Path.GetTempPath(), "misaza-device.log");
                Trace.Listeners.Add(new TextWriterTraceListener(log));
                Trace.AutoFlush = true;
                Console.WriteLine("(the app's log: " + log + ")");

                Android.App.Activity.Launch(typeof(MisaZa.MainActivity));
                Settle();
                Console.Write(Screen.Render());

                var input = new BlockingCollection<string>();
                Task.Run(() =>
                {
                    string line;
                    while ((line = Console.ReadLine()) != null) input.Add(line);
                    input.CompleteAdding();
                });
                while (!Forms.QuitRequested)
                {
                    Forms.RunPending();
                    if (!input.TryTake(out var command, 20))
                    {
                        if (input.IsCompleted) break;
                        continue;
                    }
                    if (command.Trim() == "quit") break;
                    Console.WriteLine("> " + command);
                    var said = Screen.Run(command);
                    if (said != null) Console.WriteLine(said);
                    Settle();
                    Console.Write(Screen.Render());
                }
            }
        }
    }
}
