// Stand-in for the phone's IPlatformServices: main-thread dispatch through Forms' queue, timers that really fire,
// a ticker so animations run to their end, sizes of a phone screen, and the Uri the app opens recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class PlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();

        public bool IsInvokeRequired => !Forms.IsMainThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light in this stub, whereas Xamarin.Forms on Android follows the phone's
        /// dark-mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Forms.Post(action);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            var bytes = MD5.HashData(Encoding.UTF8.GetBytes(input));
            var sb = new StringBuilder();
            foreach (var b in bytes) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 18;
                case NamedSize.Header: return 32;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        /// <summary>
        /// Every name gives Color.Default here, whereas Xamarin.Forms on Android looks up Android's
        /// system colours by name.
        /// </summary>
        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore();

        /// <summary>
        /// The Uri is only queued in Forms.OpenedUris, whereas on Android Xamarin.Forms starts an
        /// activity to view it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Forms.OpenedUris.Enqueue(uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Forms.Post(() =>
            {
                if (timer == null) return;
                if (!callback()) { timer.Dispose(); timer = null; }
                else timer.Change(interval, Timeout.InfiniteTimeSpan);
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Forms.QuitRequested = true;

        /// <summary>
        /// Sizes are estimated from the requests and a label's text, e.g. five characters at size
        /// 14 give 42 by 18.2; Xamarin.Forms on Android measures the native view instead.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            double w = view.WidthRequest, h = view.HeightRequest;
            if (view is Label label && label.Text != null)
            {
                double size = label.FontSize > 0 ? label.FontSize : 14;
                if (w < 0) w = Math.Min(label.Text.Length * size * 0.6, double.IsInfinity(widthConstraint) ? double.MaxValue : widthConstraint);
                if (h < 0) h = size * 1.3;
            }
            if (w < 0) w = 40;
            if (h < 0) h = 40;
            return new SizeRequest(new Size(w, h));
        }

        sealed class PhoneTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(_ => Forms.Post(() => SendSignals()), null, 0, 16);
            protected override void DisableTimer() { timer?.Dispose(); timer = null; }
        }

        sealed class FolderStore : IIsolatedStorageFile
        {
            static readonly string root = Path.Combine(Path.GetTempPath(), "misaza-store");
            static string Full(string path) => Path.Combine(root, path);

            public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
                return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
            }
        }
    }
}
