/*
 * Hashes files and encrypts or decrypts strings with AES. GetMD5HashFromFile streams a file
 * through MD5 and returns its digest as lowercase hex. aesEncryptBase64 turns UTF-8 text into
 * Base64 ciphertext and aesDecryptBase64 reverses that. A round trip works only when both calls
 * get the same key and IV.
 */
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows;
using System.Media;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Windows.Input;
using System.Security.Cryptography.X509Certificates;

namespace DSCreatorDuo.Security
{
    class SecurityManager
    {
        public static string GetMD5HashFromFile(string fileName)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(fileName))
                {
                    // BitConverter gives a form like "0A-1B-..."; removing the dashes and
                    // lowercasing turns the 16-byte digest into 32 hex characters.
                    return BitConverter.ToString((md5.ComputeHash(stream))).Replace("-", string.Empty).ToLower();
                }
            }
        }
        public static byte[] AES_Key = Encoding.UTF8.GetBytes("AES_KEY_PLACEHOLDER_32_BYTES_000"); //32byte
        /// <summary>
        /// The IV must be 16 bytes, the AES block size.
        /// </summary>
        public static byte[] AES_IV = Encoding.UTF8.GetBytes("AES_IV_PLACEHOLD"); //16byte

        public static string aesEncryptBase64(byte[] key, byte[] iv, string Contentsource)
        {
            string returnstring = string.Empty;
            // The provider's default mode is CBC with PKCS7 padding, which matches the explicit
            // CBC setting in aesDecryptBase64.
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider() { Key = key, IV = iv };

            var input = Encoding.UTF8.GetBytes(Contentsource);
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                    // FlushFinalBlock writes the padded last block before ms is read. The output
                    // is always a multiple of 16 bytes: a 5-byte input gives 16 bytes, which is 24
                    // Base64 characters.
                    cs.FlushFinalBlock();
                    returnstring = Convert.ToBase64String(ms.ToArray());
                }
            }

            return returnstring;
        }

        public static string aesDecryptBase64(byte[] key, byte[] iv, string Encyptsource)
        {
            string returnstring = string.Empty;
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider() { Key = key, IV = iv, Mode = CipherMode.CBC };

            // Text that is not valid Base64 throws FormatException here; a wrong key or IV usually
            // throws CryptographicException at the padding check in FlushFinalBlock.
            var input = Convert.FromBase64String(Encyptsource);
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                    cs.FlushFinalBlock();
                    returnstring = Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            return returnstring;
        }
    }
}
