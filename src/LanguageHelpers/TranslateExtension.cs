using System;
using System.Globalization;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MisaZa.LanguageHelpers
{
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public static readonly ResourceManager ResMgr = new ResourceManager("MisaZa.LanguageHelpers.AppResources", typeof(TranslateExtension).Assembly);

        public string Text { get; set; }

        /// <summary>
        /// Gives the text of the key in the current language; a key with no text gives the key itself.
        /// </summary>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return "";
            return ResMgr.GetString(Text, CultureInfo.CurrentUICulture) ?? Text;
        }
    }
}
