// Stand-in for Xamarin.Forms' Android platform part: Forms.Init installs the platform services (a main-thread
// queue, real timers, a ticker, named sizes) and the system resources; the Device program and the tests drain the queue.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static int mainThreadId;

        public static bool IsInitialized { get; private set; }

        /// <summary>The activity that initialized Forms (the one that shows the app).</summary>
        public static Context Context { get; private set; }

        /// <summary>Uris the app asked the phone to open, newest last.</summary>
        public static readonly ConcurrentQueue<Uri> OpenedUris = new ConcurrentQueue<Uri>();

        /// <summary>Set when the app asks to quit.</summary>
        public static bool QuitRequested { get; set; }

        /// <summary>Makes the calling thread the main thread and installs the platform services.</summary>
        public static void Init(Context activity, Bundle bundle)
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
            Context = activity;
            while (queue.TryTake(out _)) { }
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            QuitRequested = false;
            IsInitialized = true;
        }

        internal static bool IsMainThread => Thread.CurrentThread.ManagedThreadId == mainThreadId;

        internal static void Post(Action action) => queue.Add(action);

        /// <summary>Runs what is queued for the main thread, waiting up to the given time for the first item.</summary>
        public static int RunPending(int waitMilliseconds = 0)
        {
            int count = 0;
            Action action;
            while (queue.TryTake(out action, count == 0 ? waitMilliseconds : 0))
            {
                action();
                count++;
            }
            FormsAppCompatActivity.Refresh();
            return count;
        }

        /// <summary>Runs the main-thread queue until the condition holds or the time is up; tells whether it holds.</summary>
        public static bool RunUntil(Func<bool> condition, int timeoutMilliseconds = 5000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            while (true)
            {
                RunPending(10);
                if (condition()) return true;
                if (DateTime.UtcNow > end) return false;
            }
        }

        sealed class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Forms.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread) d(state);
                else
                {
                    using (var done = new ManualResetEventSlim())
                    {
                        Forms.Post(() => { try { d(state); } finally { done.Set(); } });
                        done.Wait();
                    }
                }
            }
            public override SynchronizationContext CreateCopy() => this;
        }

        sealed class PhoneDeviceInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => FormsAppCompatActivity.ScreenSize;
            public override double ScalingFactor => 3;
        }

        sealed class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
