namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>The bet bar's amount changed: the turn's action type and the amount.</summary>
    public delegate void OnBetbarValueChangeDelegate(string action, float value);
}
