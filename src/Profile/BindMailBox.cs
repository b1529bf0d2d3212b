using MisaZa.Views.CommanPages;

namespace MisaZa.Views.Profile
{
    /// <summary>
    /// The Bind E-mail popup of the settings menu.
    /// </summary>
    public class BindMailBox : TitledPopup
    {
        public BindMailBox() : base("Bind E-mail") { }
    }
}
