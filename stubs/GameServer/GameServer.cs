// Stand-in of the game's server, on loopback only: the tab-separated text protocol that the app's socket client
// speaks, one command a line, answered from GameData.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    public class GameServer : IDisposable
    {
        readonly TcpListener socketListener;

        public GameData Data { get; }

        /// <summary>Every command line received, as "email&gt;line" (email empty before sign-in).</summary>
        public ConcurrentQueue<string> Received { get; } = new ConcurrentQueue<string>();

        public string SocketAddress => "127.0.0.1:" + ((IPEndPoint)socketListener.LocalEndpoint).Port;

        public static string DefaultDataFile => Path.Combine(AppContext.BaseDirectory, "GameData.json");

        GameServer(GameData data)
        {
            Data = data;
            socketListener = new TcpListener(IPAddress.Loopback, 0);
        }

        /// <summary>Starts the server on free loopback ports with the state of the data file.</summary>
        public static GameServer Start(string dataFile = null)
        {
            var server = new GameServer(GameData.Load(dataFile ?? DefaultDataFile));
            server.socketListener.Start();
            _ = server.AcceptLoop();
            return server;
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await socketListener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        async Task Serve(TcpClient client)
        {
            var session = new Session();
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.UTF8);
                var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                try
                {
                    string line;
                    while ((line = await reader.ReadLineAsync()) != null)
                    {
                        Received.Enqueue((session.Player?.email ?? "") + ">" + line);
                        string reply;
                        lock (Data) reply = Handle(session, line.Split('\t'));
                        if (reply != null) await writer.WriteLineAsync(reply);
                    }
                }
                catch (IOException) { }
                if (session.Player != null) lock (Data) session.Player.loggedIn = false;
            }
        }

        class Session
        {
            public Player Player;
        }

        static string Num(double value) => value.ToString(CultureInfo.InvariantCulture);

        string Handle(Session session, string[] f)
        {
            switch (f[0])
            {
                case "LOGIN":
                    {
                        var player = f.Length > 2 ? Data.FindByEmail(f[1]) : null;
                        if (player == null || player.password != f[2])
                            return "LOGIN\tFAIL\tWrong e-mail or password.";
                        session.Player = player;
                        player.loggedIn = true;
                        return string.Join("\t", "LOGIN", "OK", player.userId, player.email, player.skinId, player.emailVerified ? "1" : "0", player.profileImage ?? "");
                    }
                case "CREDITINFO":
                    if (session.Player == null) return null;
                    return string.Join("\t", "CREDITINFO", Num(session.Player.chips), Num(session.Player.tourneyChips), Num(session.Player.vipChips));
                case "LOGOUT":
                    if (session.Player == null) return null;
                    session.Player.loggedIn = false;
                    session.Player = null;
                    return "LOGOUT\tOK";
                default:
                    return null;
            }
        }

        public void Dispose() => socketListener.Stop();
    }
}
