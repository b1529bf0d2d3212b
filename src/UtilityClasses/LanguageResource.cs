using System.Globalization;
using MisaZa.LanguageHelpers;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Texts of the chosen language that code reads by name.
    /// </summary>
    public class LanguageResource
    {
        public string All_GameType_Label => TranslateExtension.ResMgr.GetString("All_GameType_Label", CultureInfo.CurrentUICulture);
    }
}
