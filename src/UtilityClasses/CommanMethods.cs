using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Xamarin.Forms;

namespace MisaZa.UtilityClasses
{
    public static class CommanMethods
    {
        /// <summary>The web server's address for calls made before sign-in.</summary>
        public static string web_url_before_login => ModCommon.BaseURL + "/";

        /// <summary>The web server's address for calls of the signed-in player.</summary>
        public static string web_url_login_user => ModCommon.BaseURL + "/";

        /// <summary>
        /// A short vibration on a touch.
        /// </summary>
        public static void Vibrate()
        {
            ModCommon.TraceLog("Vibrate");
        }

        /// <summary>
        /// The two-letter code of the app's language.
        /// </summary>
        public static string GetLanguageCode()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }

        /// <summary>
        /// The app's theme resources.
        /// </summary>
        public static ResourceDictionary getCustomTheme()
        {
            return Application.Current.Resources;
        }

        /// <summary>
        /// The app's button theme resources.
        /// </summary>
        public static ResourceDictionary getCustombuttonTheme(string buttons)
        {
            return Application.Current.Resources;
        }

        /// <summary>
        /// The X-GP-SIGN signature of a request of the signed-in player: the SHA-256 (hex) of the version, the
        /// data, the key and the player's e-mail and password.
        /// </summary>
        public static string GetSignature(string data, string key, int version)
        {
            var user = App.objMainUserViewModel;
            string text = version + "|" + data + "|" + key + "|" + user.UserEmail + "|" + user.Password;
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
        }
    }
}
