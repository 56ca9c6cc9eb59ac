/*
 * Encrypts text to base64 and reads it back with AES under a fixed key and IV held in static
 * fields, so Decrypt can read what Encrypt wrote in any later run; both use the Aes defaults, CBC
 * with PKCS7 padding.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Helper
{
    /// <summary>
    /// AES with the project's own key: Encrypt turns text into base64, Decrypt turns that base64
    /// back into the text.
    /// </summary>
    public static class EncrypHelper
    {
        static readonly byte[] Key = Encoding.UTF8.GetBytes("Ferret.Helper.EncrypHelper.Key32");
        static readonly byte[] IV = Encoding.UTF8.GetBytes("Ferret.Helper.IV");

        public static string Encrypt(string text)
        {
            using (var aes = Aes.Create())
            {
                var data = Encoding.UTF8.GetBytes(text);
                var bytes = aes.CreateEncryptor(Key, IV).TransformFinalBlock(data, 0, data.Length);
                return Convert.ToBase64String(bytes);
            }
        }
        public static string Decrypt(string base64)
        {
            using (var aes = Aes.Create())
            {
                // Trim drops whitespace around stored text; text that is not base64 throws
                // FormatException here, and bytes made with another key fail when decrypted.
                var data = Convert.FromBase64String(base64.Trim());
                return Encoding.UTF8.GetString(aes.CreateDecryptor(Key, IV).TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
