namespace MisaZa.Views.GlobalTournaments
{
    /// <summary>
    /// Tells that the player's registration in a tournament may have changed.
    /// </summary>
    public delegate void RegisterCommandDelegate();
}
