using MisaZa.UtilityClasses;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace MisaZa.WebConnection
{
    /// <summary>
    /// The TCP connection to the game server: tab-separated command lines out, reply lines in.
    /// </summary>
    public class AsyncSocketClient
    {
        private TcpClient client;
        private StreamWriter writer;
        private readonly object sendLock = new object();

        /// <summary>Writes one command line, such as "CREDITINFO\n", to the server.</summary>
        public ICommand SendCommand { get; }

        public bool IsConnected => client != null && client.Connected;

        /// <summary>How many times the app has closed the connection itself.</summary>
        public int CloseCount { get; private set; }

        public AsyncSocketClient()
        {
            SendCommand = new Command<string>(Send);
        }

        /// <summary>
        /// Connects to the game server named by the settings and starts reading its replies.
        /// </summary>
        public async Task<bool> ConnectAsync()
        {
            try
            {
                if (IsConnected)
                    return true;
                string[] address = ModCommon.SocketAddress.Split(':');
                var tcp = new TcpClient();
                await tcp.ConnectAsync(address[0], int.Parse(address[1]));
                client = tcp;
                var stream = tcp.GetStream();
                writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                var reader = new StreamReader(stream, Encoding.UTF8);
                _ = Task.Run(() => ReadLoop(tcp, reader));
                return true;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AsyncSocketClient-ConnectAsync " + ex.Message);
                return false;
            }
        }

        private void Send(string line)
        {
            try
            {
                lock (sendLock)
                    writer?.Write(line);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AsyncSocketClient-Send " + ex.Message);
            }
        }

        private async Task ReadLoop(TcpClient tcp, StreamReader reader)
        {
            try
            {
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    string reply = line;
                    Device.BeginInvokeOnMainThread(() => ReplyDispatcher.Dispatch(reply));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AsyncSocketClient-ReadLoop " + ex.Message);
            }
            if (client == tcp)
            {
                // The server has gone: the connection is down until ConnectAsync makes a new one.
                client = null;
                writer = null;
                tcp.Close();
                Device.BeginInvokeOnMainThread(() => ReplyDispatcher.Dispatch("DISCONNECTED"));
            }
        }

        /// <summary>
        /// Closes the connection; no reply is read after this.
        /// </summary>
        public void Close()
        {
            var tcp = client;
            CloseCount++;
            client = null;
            writer = null;
            tcp?.Close();
        }
    }
}
