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

        /// <summary>Pre-flop quick-bet button 1 of the bet bar: "Big Blind", "Min" or "Disable".</summary>
        public static string PreFlopBtn1
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn1), "Big Blind");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn1), value);
        }

        /// <summary>Pre-flop quick-bet button 2 of the bet bar: "Big Blind", "Min" or "Disable".</summary>
        public static string PreFlopBtn2
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn2), "Big Blind");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn2), value);
        }

        /// <summary>Pre-flop quick-bet button 3 of the bet bar: "Big Blind", "Min" or "Disable".</summary>
        public static string PreFlopBtn3
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn3), "Big Blind");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn3), value);
        }

        /// <summary>Pre-flop quick-bet button 4 of the bet bar: "Big Blind", "Min" or "Disable".</summary>
        public static string PreFlopBtn4
        {
            get => AppSettings.GetValueOrDefault(nameof(PreFlopBtn4), "Big Blind");
            set => AppSettings.AddOrUpdateValue(nameof(PreFlopBtn4), value);
        }

        /// <summary>Big blinds of pre-flop quick-bet button 1.</summary>
        public static string PreRange1
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange1), "2");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange1), value);
        }

        /// <summary>Big blinds of pre-flop quick-bet button 2.</summary>
        public static string PreRange2
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange2), "3");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange2), value);
        }

        /// <summary>Big blinds of pre-flop quick-bet button 3.</summary>
        public static string PreRange3
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange3), "4");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange3), value);
        }

        /// <summary>Big blinds of pre-flop quick-bet button 4.</summary>
        public static string PreRange4
        {
            get => AppSettings.GetValueOrDefault(nameof(PreRange4), "5");
            set => AppSettings.AddOrUpdateValue(nameof(PreRange4), value);
        }

        /// <summary>Post-flop quick-bet button 1: "Disable", "Min", "1/2 Pot", "2/3 Pot", "3/4 Pot" or "% of Pot".</summary>
        public static string PostFlopBtn1
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn1), "1/2 Pot");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn1), value);
        }

        /// <summary>Post-flop quick-bet button 2: "Disable", "Min", "1/2 Pot", "2/3 Pot", "3/4 Pot" or "% of Pot".</summary>
        public static string PostFlopBtn2
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn2), "2/3 Pot");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn2), value);
        }

        /// <summary>Post-flop quick-bet button 3: "Disable", "Min", "1/2 Pot", "2/3 Pot", "3/4 Pot" or "% of Pot".</summary>
        public static string PostFlopBtn3
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn3), "3/4 Pot");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn3), value);
        }

        /// <summary>Post-flop quick-bet button 4: "Disable", "Min", "1/2 Pot", "2/3 Pot", "3/4 Pot" or "% of Pot".</summary>
        public static string PostFlopBtn4
        {
            get => AppSettings.GetValueOrDefault(nameof(PostFlopBtn4), "% of Pot");
            set => AppSettings.AddOrUpdateValue(nameof(PostFlopBtn4), value);
        }

        /// <summary>Percent of the pot of post-flop quick-bet button 1 ("% of Pot").</summary>
        public static string PostRange1
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange1), "100");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange1), value);
        }

        /// <summary>Percent of the pot of post-flop quick-bet button 2 ("% of Pot").</summary>
        public static string PostRange2
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange2), "100");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange2), value);
        }

        /// <summary>Percent of the pot of post-flop quick-bet button 3 ("% of Pot").</summary>
        public static string PostRange3
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange3), "100");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange3), value);
        }

        /// <summary>Percent of the pot of post-flop quick-bet button 4 ("% of Pot").</summary>
        public static string PostRange4
        {
            get => AppSettings.GetValueOrDefault(nameof(PostRange4), "100");
            set => AppSettings.AddOrUpdateValue(nameof(PostRange4), value);
        }
    }
}
