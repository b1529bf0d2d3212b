using MisaZa.UtilityClasses;

namespace MisaZa.Views.Menu
{
    /// <summary>
    /// The player-chat colour picker: the dealer-chat picker's swatches, with the saved player-chat colour ticked.
    /// </summary>
    public class PlayerColorPicker : DealerColorPicker
    {
        public PlayerColorPicker()
        {
            GetDColorList(SettingsImplementationChanges.PlayerChatColor);
        }
    }
}
