// Stand-in: replaces the dashboard server's TokenCryptography (Syncfusion.Server.Base.Encryption), with which the
// server and the designer encrypt the strings they exchange (e.g. the intermediate database's connection string).
// AES with a key derived from the shared secret in appSettings "TokenEncryptionKey"; the text is Base64(IV + cipher).
namespace Syncfusion.Server.Base.Encryption
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// The AES key size used.
    /// </summary>
    public enum EncryptionKeyLength
    {
        HashSize256 = 256
    }

    /// <summary>
    /// Encrypts and decrypts strings shared with the dashboard server.
    /// </summary>
    public class TokenCryptography
    {
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("TokenCryptography");

        /// <summary>
        /// Decrypts a string encrypted with a 256-bit key.
        /// </summary>
        public string Decrypt(string encryptedText)
        {
            return this.Decrypt(encryptedText, EncryptionKeyLength.HashSize256);
        }

        /// <summary>
        /// Decrypts a string.
        /// </summary>
        /// <param name="encryptedText">Base64 of the IV and the cipher text; null or empty passes through</param>
        /// <param name="keyLength">The key size it was encrypted with</param>
        public string Decrypt(string encryptedText, EncryptionKeyLength keyLength)
        {
            if (string.IsNullOrEmpty(encryptedText))
            {
                return encryptedText;
            }

            byte[] data = Convert.FromBase64String(encryptedText);
            using (Aes aes = CreateAes(keyLength))
            {
                byte[] iv = new byte[16];
                Array.Copy(data, iv, iv.Length);
                using (ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, iv))
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
                }
            }
        }

        /// <summary>
        /// Encrypts a string.
        /// </summary>
        /// <param name="text">The plain text</param>
        /// <param name="keyLength">The key size</param>
        /// <returns>Base64 of a random IV and the cipher text</returns>
        public static string DoEncryption(string text, EncryptionKeyLength keyLength)
        {
            using (Aes aes = CreateAes(keyLength))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            using (MemoryStream result = new MemoryStream())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                result.Write(aes.IV, 0, aes.IV.Length);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                result.Write(cipher, 0, cipher.Length);
                return Convert.ToBase64String(result.ToArray());
            }
        }

        private static Aes CreateAes(EncryptionKeyLength keyLength)
        {
            string secret = ConfigurationManager.AppSettings["TokenEncryptionKey"] ?? "dashboard-designer";
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(secret, Salt, 1000))
            {
                aes.Key = derive.GetBytes((int)keyLength / 8);
            }

            return aes;
        }
    }
}
