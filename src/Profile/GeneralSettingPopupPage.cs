using MisaZa.Views.CommanPages;

namespace MisaZa.Views.Profile
{
    /// <summary>
    /// The General Settings popup of the settings menu.
    /// </summary>
    public class GeneralSettingPopupPage : TitledPopup
    {
        public GeneralSettingPopupPage() : base("General Settings") { }
    }
}
