namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>
    /// Raised by a table popup when it closes.
    /// </summary>
    public delegate void PopupCloseDelegate();
}
