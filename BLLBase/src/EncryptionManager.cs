using System;
using System.Configuration;

namespace BLL.Base
{
    /// <summary>
    /// Reversible encryption of the values the application stores or sends encrypted: user
    /// passwords, the ids carried in URLs, and the branch values sent in the REST headers. What
    /// Encrypt gives, Decrypt turns back; EncryptUrl and DecryptUrl do the same with URL-safe text.
    /// The pass phrase is the appSettings key "EncryptionKey", or the application's own constant.
    /// Null or empty text is returned as it is.
    /// </summary>
    public static class EncryptionManager
    {
        private const string DefaultPassPhrase = "ERP-EncryptionManager-2019";

        private static readonly Lazy<TextCipher> Cipher = new Lazy<TextCipher>(
            () => new TextCipher(ConfigurationManager.AppSettings["EncryptionKey"] ?? DefaultPassPhrase));

        public static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return plainText;
            }
            return Convert.ToBase64String(Cipher.Value.Encrypt(plainText));
        }

        /// <summary>
        /// Throws FormatException or CryptographicException when the text is not a value Encrypt
        /// gave.
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return cipherText;
            }
            return Cipher.Value.Decrypt(Convert.FromBase64String(cipherText));
        }

        public static string EncryptUrl(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return plainText;
            }
            return TextCipher.ToUrlBase64(Cipher.Value.Encrypt(plainText));
        }

        /// <summary>
        /// Throws FormatException or CryptographicException when the text is not a value EncryptUrl
        /// gave.
        /// </summary>
        public static string DecryptUrl(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return cipherText;
            }
            return Cipher.Value.Decrypt(TextCipher.FromUrlBase64(cipherText));
        }

        /// <summary>
        /// Whether the stored (encrypted) value is the encryption of the given plain text.
        /// </summary>
        public static bool Verify(string encryptedText, string plainText)
        {
            if (string.IsNullOrEmpty(encryptedText) || plainText == null)
            {
                return false;
            }
            return string.Equals(encryptedText, Encrypt(plainText), StringComparison.Ordinal);
        }
    }
}
