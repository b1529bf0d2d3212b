namespace MisaZa.Views.Menu
{
    /// <summary>
    /// Tells a page to show (true) or hide (false) its menu.
    /// </summary>
    public delegate void MenuClickedDelegate(bool IsClick);
}
