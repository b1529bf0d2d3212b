namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>Which action panel (or the all-in button) the table shows.</summary>
    public enum GameActionPanel
    {
        HIDEPANEL,
        ALLINBUTTONSHOW
    }
}
