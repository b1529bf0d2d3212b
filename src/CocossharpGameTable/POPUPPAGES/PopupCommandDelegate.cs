namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>A popup's command to the game table, such as { "CLOSETABLE" }.</summary>
    public delegate void PopupCommandDelegate(string[] Status);
}
