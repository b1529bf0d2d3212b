// Stand-in of the game's server, on loopback only: the tab-separated text protocol that the app's socket client
// speaks (one command a line) and HTTP for the web API and pages, both answered from GameData. Each area of the
// game adds its commands and HTTP routes in a file of its own ([Command] and [Http] methods of this partial class).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace GameServerStandIn
{
    /// <summary>Marks a method that answers a socket command: string Method(Session session, string[] fields).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandAttribute : Attribute
    {
        public CommandAttribute(string name) => Name = name;
        public string Name { get; }
    }

    /// <summary>Marks a method that answers an HTTP path: string Method(HttpListenerRequest request, string body), or
    /// byte[] for a PNG image.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class HttpAttribute : Attribute
    {
        public HttpAttribute(string path) => Path = path;
        public string Path { get; }
    }

    /// <summary>One client connection; Player is set once signed in.</summary>
    public class Session
    {
        internal StreamWriter Writer;
        public Player Player;

        /// <summary>Sends a line that the client did not ask for.</summary>
        public void Send(string line)
        {
            lock (this) Writer.WriteLine(line);
        }
    }

    public partial class GameServer : IDisposable
    {
        readonly TcpListener socketListener;
        readonly HttpListener httpListener = new HttpListener();
        readonly Dictionary<string, MethodInfo> commands = new Dictionary<string, MethodInfo>();
        readonly Dictionary<string, MethodInfo> routes = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
        readonly List<Session> sessions = new List<Session>();

        public GameData Data { get; }

        /// <summary>Every command line received, as "email&gt;line" (email empty before sign-in).</summary>
        public ConcurrentQueue<string> Received { get; } = new ConcurrentQueue<string>();

        public string SocketAddress => "127.0.0.1:" + ((IPEndPoint)socketListener.LocalEndpoint).Port;

        public string BaseUrl { get; }

        public static string DefaultDataFile => System.IO.Path.Combine(AppContext.BaseDirectory, "GameData.json");

        GameServer(GameData data)
        {
            Data = data;
            // The socket listens first, so the free port found for HTTP cannot be its port.
            socketListener = new TcpListener(IPAddress.Loopback, 0);
            socketListener.Start();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            httpListener.Prefixes.Add(BaseUrl + "/");
            foreach (var method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var command = method.GetCustomAttribute<CommandAttribute>();
                if (command != null) commands[command.Name] = method;
                var http = method.GetCustomAttribute<HttpAttribute>();
                if (http != null) routes[http.Path.Trim('/')] = method;
            }
        }

        /// <summary>Starts the server on free loopback ports with the state of the data file.</summary>
        public static GameServer Start(string dataFile = null)
        {
            var server = new GameServer(GameData.Load(dataFile ?? DefaultDataFile));
            server.httpListener.Start();
            _ = server.AcceptLoop();
            _ = server.HttpLoop();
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
            var stream = client.GetStream();
            var session = new Session { Writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" } };
            lock (sessions) sessions.Add(session);
            using (client)
            {
                var reader = new StreamReader(stream, Encoding.UTF8);
                try
                {
                    string line;
                    while ((line = await reader.ReadLineAsync()) != null)
                    {
                        Received.Enqueue((session.Player?.email ?? "") + ">" + line);
                        var fields = line.Split('\t');
                        if (!commands.TryGetValue(fields[0], out var method)) continue;
                        string reply;
                        lock (Data) reply = (string)method.Invoke(this, new object[] { session, fields });
                        if (reply != null) session.Send(reply);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
            lock (sessions) sessions.Remove(session);
            if (session.Player != null) lock (Data) session.Player.loggedIn = false;
        }

        /// <summary>Sends a line to every signed-in client.</summary>
        public void Broadcast(string line)
        {
            lock (sessions)
                foreach (var s in sessions)
                    if (s.Player != null) s.Send(line);
        }

        async Task HttpLoop()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = await httpListener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            object answer = null;
            string path = request.Url.AbsolutePath.Trim('/');
            if (routes.TryGetValue(path, out var method))
                lock (Data) answer = method.Invoke(this, new object[] { request, body });
            else
                lock (Data) answer = WebPage(path);
            var response = context.Response;
            response.StatusCode = answer == null ? 404 : 200;
            var bytes = answer as byte[] ?? Encoding.UTF8.GetBytes((string)answer ?? "not found");
            response.ContentType = answer is byte[] ? "image/png" : answer is string page && page.StartsWith("<") ? "text/html; charset=utf-8" : "application/json; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        static string Num(double value) => value.ToString(CultureInfo.InvariantCulture);

        /// <summary>The CREDITINFO line that tells a player's chips, tournament chips and VIP points.</summary>
        static string CreditLine(Player p) => string.Join("\t", "CREDITINFO", Num(p.chips), Num(p.tourneyChips), Num(p.vipChips));

        [Command("LOGIN")]
        string Login(Session session, string[] f)
        {
            var player = f.Length > 2 ? Data.FindByEmail(f[1]) : null;
            if (player == null || player.password != f[2])
                return "LOGIN\tFAIL\tWrong e-mail or password.";
            session.Player = player;
            player.loggedIn = true;
            return string.Join("\t", "LOGIN", "OK", player.userId, player.email, player.skinId, player.emailVerified ? "1" : "0", player.profileImage ?? "",
                Data.appRelease.latestVersion, Data.appRelease.maintenance ? "1" : "0", player.playMoney ? "1" : "0");
        }

        [Command("CREDITINFO")]
        string CreditInfo(Session session, string[] f)
        {
            if (session.Player == null) return null;
            return CreditLine(session.Player);
        }

        [Command("LOGOUT")]
        string Logout(Session session, string[] f)
        {
            if (session.Player == null) return null;
            session.Player.loggedIn = false;
            session.Player = null;
            return "LOGOUT\tOK";
        }

        public void Dispose()
        {
            socketListener.Stop();
            httpListener.Close();
        }
    }
}
