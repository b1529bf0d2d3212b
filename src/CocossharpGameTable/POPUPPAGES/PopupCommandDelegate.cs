namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>
    /// Raised by a table popup with a command for the table, e.g. ["EXITTABLE"] or ["EMOJI", target, key, ""].
    /// </summary>
    public delegate void PopupCommandDelegate(string[] Status);
}
