using MisaZa.DependencyServices;
using MisaZa.LanguageHelpers;
using MisaZa.UtilityClasses;
using System;
using System.Globalization;
using Xamarin.Forms;

[assembly: Dependency(typeof(Localize))]
namespace MisaZa.DependencyServices
{
    /// <summary>
    /// Reads the texts from the app's resource; a key with no text gives the key itself.
    /// </summary>
    public class Localize : ILocalize
    {
        /// <summary>
        /// Gives the text of the key in the language.
        /// </summary>
        public string GetValueByKey(string key, string langCode)
        {
            try
            {
                return TranslateExtension.ResMgr.GetString(key, new CultureInfo(langCode ?? "")) ?? key;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Localize-GetValueByKey " + ex.Message);
                return key;
            }
        }
    }
}
