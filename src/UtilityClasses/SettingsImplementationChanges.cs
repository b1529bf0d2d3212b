using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace MisaZa.UtilityClasses
{
    public static class SettingsImplementationChanges
    {
        private static ISettings AppSettings => CrossSettings.Current;

        /// <summary>The chosen language, "en" or "hi".</summary>
        public static string Lang
        {
            get => AppSettings.GetValueOrDefault(nameof(Lang), "en");
            set => AppSettings.AddOrUpdateValue(nameof(Lang), value);
        }

        /// <summary>Empty until a language has been chosen once.</summary>
        public static string ShowLangPopup
        {
            get => AppSettings.GetValueOrDefault(nameof(ShowLangPopup), "");
            set => AppSettings.AddOrUpdateValue(nameof(ShowLangPopup), value);
        }
    }
}
