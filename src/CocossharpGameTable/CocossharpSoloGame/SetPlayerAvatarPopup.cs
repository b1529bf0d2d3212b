using MisaZa.Views.CommanPages;

namespace MisaZa.Views.CocossharpGameTable.CocossharpSoloGame
{
    /// <summary>
    /// The avatar picker opened from the player's own profile on the table.
    /// </summary>
    public class SetPlayerAvatarPopup : TitledPopup
    {
        public SetPlayerAvatarPopup() : base("Set Avatar") { }
    }
}
