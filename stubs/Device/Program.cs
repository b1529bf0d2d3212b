// Stand-in of the phone: starts GameServer on loopback, points the app at it, launches MainActivity as Android
// would, prints the screen and reads typed touches from standard input until "quit" or the end of the input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;

using GameServerStandIn;
using Xamarin.Forms;

namespace DeviceStandIn
{
    public static class Program
    {
        /// <summary>
        /// Runs the main-thread queue until the app has settled: the queue and the thread pool (what the app does on
        /// other threads, or after a short delay) idle a while.
        /// </summary>
        public static void Settle(int idleMilliseconds = 200, int maxMilliseconds = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(maxMilliseconds);
            var idleSince = DateTime.UtcNow;
            while (DateTime.UtcNow < end && (DateTime.UtcNow - idleSince).TotalMilliseconds < idleMilliseconds)
                if (Forms.RunPending(10) > 0 || PoolBusy()) idleSince = DateTime.UtcNow;
        }

        static int idleBusy;
        static DateTime idleBusySeen;

        /// <summary>
        /// Whether work waits for the thread pool or runs on it, besides the threads that wait for good (a test
        /// runner's): as many as the fewest seen busy within ten seconds.
        /// </summary>
        static bool PoolBusy()
        {
            ThreadPool.GetMaxThreads(out int max, out _);
            ThreadPool.GetAvailableThreads(out int available, out _);
            int busy = max - available;
            if (busy <= idleBusy || DateTime.UtcNow - idleBusySeen > TimeSpan.FromSeconds(10))
            {
                idleBusy = busy;
                idleBusySeen = DateTime.UtcNow;
            }
            return ThreadPool.PendingWorkItemCount > 0 || busy > idleBusy;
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

                Screen.Server = server;
                var input = new BlockingCollection<string>();
                // A thread of its own: waiting for a line keeps no pool thread busy.
                new Thread(() =>
                {
                    string line;
                    while ((line = Console.ReadLine()) != null) input.Add(line);
                    input.CompleteAdding();
                }) { IsBackground = true }.Start();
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
