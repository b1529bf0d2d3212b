namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>A table button was pressed: its action or type and its amount.</summary>
    public delegate void ButtonClickDelegate(string ButtonType, double ButtonValue);
}
