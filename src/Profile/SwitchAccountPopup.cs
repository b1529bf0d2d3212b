using MisaZa.Views.CommanPages;

namespace MisaZa.Views.Profile
{
    /// <summary>
    /// The Switch Account popup of the settings menu.
    /// </summary>
    public class SwitchAccountPopup : TitledPopup
    {
        public SwitchAccountPopup(string CallFrom) : base("Switch Account") { }
    }
}
