/*
 * Encrypts text as UTF-8 bytes under AES with a fixed key and IV and returns Base64, and decrypts
 * the same way in reverse; both directions need the same key, IV and Aes defaults (CBC, PKCS7) for
 * a value to round-trip.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace QuaneRen.Globals
{
    /// <summary>
    /// The reversible cipher of stored passwords (AES with the program's own key). An empty text
    /// stays empty.
    /// </summary>
    public class Crypt
    {
        /// <summary>
        /// 32 ASCII bytes, so AES runs with a 256-bit key; changing these bytes makes every value
        /// stored earlier unreadable.
        /// </summary>
        private static readonly byte[] key = Encoding.ASCII.GetBytes("QuaneRen.DataSrv.PasswordKey.256");
        private static readonly byte[] iv = Encoding.ASCII.GetBytes("DataServer.IV.16");

        public string CryptValue(string value)
        {
            if (string.IsNullOrEmpty(value)) return "";
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
            {
                byte[] plain = Encoding.UTF8.GetBytes(value);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string UncryptValue(string value)
        {
            if (string.IsNullOrEmpty(value)) return "";
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
            {
                // Text that is not Base64 throws FormatException here, before any decryption.
                byte[] data = Convert.FromBase64String(value);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
