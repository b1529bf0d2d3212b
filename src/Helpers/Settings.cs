using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace MisaZa.Helpers
{
    /// <summary>
    /// The app's persisted settings.
    /// </summary>
    public static class Settings
    {
        public static ISettings Current => CrossSettings.Current;
    }
}
