using MisaZa.Views.CommanPages;

namespace MisaZa.Views.Profile
{
    /// <summary>
    /// The Change Password popup of the settings menu.
    /// </summary>
    public class Changepassword : TitledPopup
    {
        public Changepassword() : base("Change Password") { }
    }
}
