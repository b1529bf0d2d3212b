namespace MisaZa.UtilityClasses
{
    /// <summary>The app's enumerations.</summary>
    public static class Enums
    {
    }
}
