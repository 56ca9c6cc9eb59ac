/*
 * Encrypts strings with AES under a key hashed from a password string, and gzips byte arrays in
 * memory. AesUtil does the work: Create turns any key string into 32 bytes with SHA-256, so
 * AES-256 in Aes's default CBC mode with PKCS7 padding. EncryptToBytes puts the random IV before
 * the cipher text, and DecryptFromBytes reads the first 16 bytes back as that IV. AesUtils adds
 * Base64 and its fixed key, and its Decrypt returns null on any failure.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace FerretBrowser
{
    /// <summary>
    /// AES-256-CBC: the key is the SHA-256 of the password, and a random IV goes before the cipher
    /// text. The sync/account stand-in (stubs/SyncServer) compiles this same file.
    /// </summary>
    public static class AesUtil
    {
        private static Aes Create(string key)
        {
            // Aes.Create makes a fresh random IV for each instance, so every encryption gets its
            // own IV.
            var aes = Aes.Create();
            using (var sha = SHA256.Create())
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            return aes;
        }

        public static byte[] EncryptToBytes(string text, string key)
        {
            using (var aes = Create(key))
            using (var enc = aes.CreateEncryptor())
            {
                var data = Encoding.UTF8.GetBytes(text);
                var cipher = enc.TransformFinalBlock(data, 0, data.Length);
                // Example: 5 bytes of text pad to one 16-byte block, so the result is 16 IV bytes
                // plus 16 cipher bytes, 32 in all.
                var ret = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(ret, 0);
                cipher.CopyTo(ret, aes.IV.Length);
                return ret;
            }
        }

        public static string DecryptFromBytes(byte[] data, string key)
        {
            using (var aes = Create(key))
            {
                // 16 is the AES block and IV size written by EncryptToBytes; data shorter than
                // that throws.
                var iv = new byte[16];
                Array.Copy(data, iv, 16);
                aes.IV = iv;
                using (var dec = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 16, data.Length - 16));
            }
        }

        public static string Encrypt(string text, string key)
        {
            return Convert.ToBase64String(EncryptToBytes(text, key));
        }
    }

    /// <summary>
    /// Base64 AES with the program's key. Decrypt gives null for text it cannot decrypt.
    /// </summary>
    public static class AesUtils
    {
        private const string Key = "YOUR_AES_KEY";

        public static string getCsPassword()
        {
            return "YOUR_CS_PASSWORD";
        }

        public static string Encrypt(string text)
        {
            return AesUtil.Encrypt(text, Key);
        }

        public static string Decrypt(string text, string key = null)
        {
            try
            {
                // A given key replaces the fixed one; bad Base64, short data and a wrong key all
                // end in the catch and give null.
                return AesUtil.DecryptFromBytes(Convert.FromBase64String(text), key ?? Key);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public static class GZipUtils
    {
        public static byte[] Compress(byte[] data)
        {
            var ms = new MemoryStream();
            // The GZipStream must be disposed before ToArray so its final block and footer are
            // written to ms.
            using (var gz = new GZipStream(ms, CompressionMode.Compress))
                gz.Write(data, 0, data.Length);
            return ms.ToArray();
        }

        public static byte[] Decompress(byte[] data)
        {
            var ms = new MemoryStream();
            using (var gz = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                gz.CopyTo(ms);
            return ms.ToArray();
        }
    }
}
