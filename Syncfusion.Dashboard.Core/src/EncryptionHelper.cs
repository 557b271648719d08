using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Syncfusion.Dashboard.Core
{
    /// <summary>
    /// Provides helper methods for encrypting and decrypting data
    /// </summary>
    public static class EncryptionHelper
    {
        /// <summary>
        /// Salt used to derive the key and the initialization vector
        /// </summary>
        private static readonly byte[]
            SALT = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Encrypts the text passed with a key derived from the specific password
        /// </summary>
        /// <param name="unEncryptedString">Text to encrypt</param>
        /// <param name="password">Password to derive the key from</param>
        /// <returns>Encrypted version of the text, Base64 encoded</returns>
        public static string Encrypt(string unEncryptedString, string password)
        {
            if (unEncryptedString == null)
            {
                return null;
            }

            var algorithm = Rijndael.Create();
            // Decrypt must use the same Encoding.Default, or non-ASCII text will not come back
            // unchanged.
            var bytes = Encoding.Default.GetBytes(unEncryptedString);
            var pdb = new Rfc2898DeriveBytes(password, SALT);
            // The key must be taken before the IV because both come from the same derived byte
            // stream. Swapping the order changes both values, and existing ciphertext would no
            // longer decrypt.
            algorithm.Key = pdb.GetBytes(32);
            // The default Rijndael block size is 128 bits, giving a 16 byte IV.
            algorithm.IV = pdb.GetBytes(algorithm.BlockSize / 8);
            var memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, algorithm.CreateEncryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(bytes, 0, bytes.Length);
            // Closing flushes the final padded block, so ToArray must come after it.
            cryptoStream.Close();
            return System.Convert.ToBase64String(memoryStream.ToArray());
        }

        /// <summary>
        /// Decrypts a previously encrypted text
        /// </summary>
        /// <param name="encryptedString">Encrypted text, Base64 encoded</param>
        /// <param name="password">Password to derive the key from</param>
        /// <returns>Unencrypted version of a previously encrypted string</returns>
        public static string Decrypt(string encryptedString, string password)
        {
            if (encryptedString == null)
            {
                return null;
            }

            MemoryStream decryptedStream;
            // Input that is not valid Base64 throws here. A wrong password can fail later, when
            // the final block is unpadded.
            var bytes = System.Convert.FromBase64String(encryptedString);
            var algorithm = Rijndael.Create();
            var pdb = new Rfc2898DeriveBytes(password, SALT);
            algorithm.Key = pdb.GetBytes(32);
            algorithm.IV = pdb.GetBytes(algorithm.BlockSize / 8);

            decryptedStream = new MemoryStream();
            var cryptoStream = new CryptoStream(decryptedStream, algorithm.CreateDecryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(bytes, 0, bytes.Length);
            cryptoStream.Close();
            return Encoding.Default.GetString(decryptedStream.ToArray());
        }
    }
}
