namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// The game table screen's control of the tables the player has open.
    /// </summary>
    public interface IMultiGameTable
    {
        /// <summary>Shows the given table (an active-table row), adding it when it is not open yet.</summary>
        void NotifyMultiGameTableControl(object tableItem);
    }
}
