// Stand-in for Plugin.Settings: the values are kept in a JSON file under the user's local application data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);
        int GetValueOrDefault(string key, int defaultValue, string fileName = null);
        double GetValueOrDefault(string key, double defaultValue, string fileName = null);
        bool AddOrUpdateValue(string key, string value, string fileName = null);
        bool AddOrUpdateValue(string key, bool value, string fileName = null);
        bool AddOrUpdateValue(string key, int value, string fileName = null);
        bool AddOrUpdateValue(string key, double value, string fileName = null);
        void Remove(string key, string fileName = null);
        void Clear(string fileName = null);
        bool Contains(string key, string fileName = null);
    }
}

namespace Plugin.Settings
{
    using Plugin.Settings.Abstractions;

    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();

        sealed class FileSettings : ISettings
        {
            readonly object gate = new object();

            /// <summary>
            /// Each fileName (settings when null) is its own JSON file here, where the real plugin
            /// on Android uses a shared preferences file of that name, or the default preferences
            /// when null.
            /// </summary>
            static string PathOf(string fileName) => Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                "MisaZa", (fileName ?? "settings") + ".json");

            Dictionary<string, string> Load(string fileName)
            {
                var path = PathOf(fileName);
                return File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
            }

            void Save(string fileName, Dictionary<string, string> values)
            {
                var path = PathOf(fileName);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonSerializer.Serialize(values));
            }

            string Get(string key, string fileName)
            {
                lock (gate) return Load(fileName).TryGetValue(key, out var v) ? v : null;
            }

            bool Set(string key, string value, string fileName)
            {
                lock (gate)
                {
                    var values = Load(fileName);
                    values[key] = value;
                    Save(fileName, values);
                    return true;
                }
            }

            public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Get(key, fileName) ?? defaultValue;
            public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null) => bool.TryParse(Get(key, fileName), out var v) ? v : defaultValue;
            public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => int.TryParse(Get(key, fileName), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
            public double GetValueOrDefault(string key, double defaultValue, string fileName = null) => double.TryParse(Get(key, fileName), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;
            public bool AddOrUpdateValue(string key, string value, string fileName = null) => Set(key, value, fileName);
            public bool AddOrUpdateValue(string key, bool value, string fileName = null) => Set(key, value.ToString(), fileName);
            public bool AddOrUpdateValue(string key, int value, string fileName = null) => Set(key, value.ToString(CultureInfo.InvariantCulture), fileName);
            public bool AddOrUpdateValue(string key, double value, string fileName = null) => Set(key, value.ToString(CultureInfo.InvariantCulture), fileName);

            public void Remove(string key, string fileName = null)
            {
                lock (gate)
                {
                    var values = Load(fileName);
                    if (values.Remove(key)) Save(fileName, values);
                }
            }

            public void Clear(string fileName = null)
            {
                lock (gate) File.Delete(PathOf(fileName));
            }

            public bool Contains(string key, string fileName = null) => Get(key, fileName) != null;
        }
    }
}
