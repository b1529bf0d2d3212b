using MisaZa.Views.Menu;

namespace MisaZa.Views.IPhone
{
    /// <summary>
    /// The menu of the lobbies for a play-money player: the side menu, with its header and a way to close.
    /// </summary>
    public class IPhoneMenuOption : MenuOption
    {
    }
}
