namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>Raised when a popup has closed.</summary>
    public delegate void PopupCloseDelegate();
}
