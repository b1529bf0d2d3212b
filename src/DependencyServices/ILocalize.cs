namespace MisaZa.DependencyServices
{
    /// <summary>
    /// The app's texts by key, in a language.
    /// </summary>
    public interface ILocalize
    {
        string GetValueByKey(string key, string langCode);
    }
}
