/*
 * Tests two static helpers of SecurityManager: AES encryption to Base64 and back with the class's
 * own key and IV, and an MD5 digest of a file returned as lowercase hex.
 */
using System;
using System.IO;
using DSCreatorDuo.Security;
using Xunit;

namespace App.Tests
{
    public class SecurityManagerTests
    {
        [Fact]
        public void PasswordSurvivesTheAesBase64RoundTrip()
        {
            string sealedText = SecurityManager.aesEncryptBase64(SecurityManager.AES_Key, SecurityManager.AES_IV, "pass1234");

            Assert.NotEqual("pass1234", sealedText);
            // The result is discarded; FromBase64String throws if the ciphertext is not valid
            // Base64, which fails the test.
            Convert.FromBase64String(sealedText);
            Assert.Equal("pass1234", SecurityManager.aesDecryptBase64(SecurityManager.AES_Key, SecurityManager.AES_IV, sealedText));
        }

        [Fact]
        public void FileHashIsLowercaseHexMd5()
        {
            // GetTempFileName creates an empty file, so it exists before it is written.
            string path = Path.GetTempFileName();
            try
            {
                // WriteAllText writes UTF-8 without a byte order mark, so the file holds exactly
                // these three bytes.
                File.WriteAllText(path, "abc");
                Assert.Equal("900150983cd24fb0d6963f7d28e17f72", SecurityManager.GetMD5HashFromFile(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
