using System;
using System.Security.Cryptography;
using System.Text;

namespace MisaZa.UtilityClasses
{
    /// <summary>
    /// Encrypts the session text that the web pages take (AES, CBC, a random IV before the cipher text),
    /// written in URL-safe Base64 so that it goes into a query string as it is.
    /// </summary>
    public class Encryption
    {
        private const string SessionKey = "MisaZa-session-2019";

        /// <summary>
        /// Encrypts the text with the session key.
        /// </summary>
        public string Encrypt(string text)
        {
            try
            {
                using (var aes = Aes.Create())
                {
                    aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(SessionKey));
                    aes.GenerateIV();
                    byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
                    byte[] all = new byte[aes.IV.Length + cipher.Length];
                    aes.IV.CopyTo(all, 0);
                    cipher.CopyTo(all, aes.IV.Length);
                    return Convert.ToBase64String(all).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Encryption-Encrypt " + ex.Message);
                return "";
            }
        }
    }
}
