using System;
using System.Security.Cryptography;
using System.Text;

namespace MELTAZA.ELNOREN.Tools
{
    /// <summary>
    /// Reversible encryption of the short texts that the program itself stores (user names,
    /// passwords, the database password). DecryptStr and DecryptPwd read what EncStr writes.
    /// The same text always gives the same result, so stored values can be compared encrypted.
    /// Null or empty text stays empty both ways.
    /// </summary>
    public class Crypto
    {
        private static readonly byte[] key = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes("DataStation.Crypto.Key"));
        private static readonly byte[] iv = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes("DataStation.Crypto.IV"));

        /// <summary>
        /// Encrypts the text into a Base64 string.
        /// </summary>
        public static string EncStr(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// Decrypts a string written by EncStr. Other input throws a FormatException or a
        /// CryptographicException.
        /// </summary>
        public static string DecryptStr(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
            {
                byte[] data = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// Decrypts a stored password or user name written by EncStr.
        /// </summary>
        public string DecryptPwd(string text)
        {
            return DecryptStr(text);
        }
    }
}
