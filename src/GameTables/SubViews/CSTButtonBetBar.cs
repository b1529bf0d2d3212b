namespace MisaZa.Views.GameTables.SubViews
{
    /// <summary>A quick-bet button of the bet bar (an image button that reports its ButtonType).</summary>
    public class CSTButtonBetBar : CSTCustomButton
    {
    }
}
