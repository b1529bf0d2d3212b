using MisaZa.Views.CommanPages;

namespace MisaZa.Views.Profile
{
    /// <summary>
    /// The Game Settings popup of the settings menu.
    /// </summary>
    public class GameSettingPopupPage : TitledPopup
    {
        public GameSettingPopupPage() : base("Game Settings") { }
    }
}
