using System.Collections.Generic;
using MisaZa.Models;
using Newtonsoft.Json;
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

        /// <summary>The notes kept on other players (JSON of player id to note).</summary>
        public static string PlayerNoteData
        {
            get => AppSettings.GetValueOrDefault(nameof(PlayerNoteData), "");
            set { AppSettings.AddOrUpdateValue(nameof(PlayerNoteData), value); _ObjPlayerNoteSource = value; }
        }

        private static Dictionary<string, PlayerNoteDetails> _ObjPlayerNote;
        private static string _ObjPlayerNoteSource;

        /// <summary>The notes kept on other players, by player id, as last stored in PlayerNoteData.</summary>
        public static Dictionary<string, PlayerNoteDetails> ObjPlayerNote
        {
            get
            {
                string stored = PlayerNoteData;
                if (_ObjPlayerNote == null || stored != _ObjPlayerNoteSource)
                {
                    _ObjPlayerNote = JsonConvert.DeserializeObject<Dictionary<string, PlayerNoteDetails>>(stored) ?? new Dictionary<string, PlayerNoteDetails>();
                    _ObjPlayerNoteSource = stored;
                }
                return _ObjPlayerNote;
            }
        }
    }
}
