// Stand-in for the Android types the files call: an Activity is created and started in-process, as the phone would.
using System;
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static int UpdateCount;

        /// <summary>The phone rewrites the Resource ids at start; here the generated values stand.</summary>
        public static void UpdateIdValues() => UpdateCount++;
    }
}

namespace Android.Views
{
    [Flags]
    public enum SoftInput { StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024, Keyboard = 16, KeyboardHidden = 32, UiMode = 512, ScreenLayout = 256, SmallestScreenSize = 2048 }
}

namespace Android.Content
{
    public class Context { }

    public class Intent
    {
        public Context Context { get; }
        public Type ActivityType { get; }

        public Intent(Context context, Type type)
        {
            Context = context;
            ActivityType = type;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Android.Content.Context
    {
        /// <summary>The activities started so far, newest last (the back stack).</summary>
        public static readonly List<Activity> BackStack = new List<Activity>();

        public bool IsFinishing { get; private set; }

        /// <summary>Creates an activity of the given type and runs its OnCreate, as the launcher does.</summary>
        public static Activity Launch(Type type, Android.OS.Bundle bundle = null)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            BackStack.Add(activity);
            activity.OnCreate(bundle);
            return activity;
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        public virtual void StartActivity(Android.Content.Intent intent) => Launch(intent.ActivityType);

        public virtual void Finish()
        {
            IsFinishing = true;
            BackStack.Remove(this);
        }
    }
}

namespace Android.App
{
    public static class Application
    {
        public static Android.Content.Context Context { get; } = new Android.Content.Context();
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>A toast is kept as the text on the phone's screen until the next one.</summary>
    public class Toast
    {
        public static string LastShown { get; private set; }

        readonly string text;
        Toast(string text) => this.text = text;

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => LastShown = text;
    }
}

namespace Android.Media
{
    /// <summary>Android's media player; the files name its namespace only.</summary>
    public class MediaPlayer
    {
    }
}
