/*
 * Holds one settings-menu row: a fixed key, the text shown, and the same "iconmore" image for
 * every row.
 */
namespace MisaZa.ViewModels.Profile
{
    /// <summary>A row of the settings menu.</summary>
    public class SettingsMenu
    {
        public SettingsMenu(string key, string name) { SMenuName = key; SettingMenuName = name; }
        public string SMenuName { get; }
        public string SettingMenuName { get; }
        public string ImageUrl => "iconmore";
    }
}
