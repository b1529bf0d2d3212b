namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>The tournament registration messages of the table views.</summary>
    public static class TourneyRegisterMsg
    {
    }
}
