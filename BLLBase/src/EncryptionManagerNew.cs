using System;
using System.Configuration;

namespace BLL.Base
{
    /// <summary>
    /// The second encryption, with its own pass phrase (appSettings "EncryptionKeyNew", or the
    /// application's own constant), used for the foreign applicants' passwords and the values in
    /// their links. Same algorithm and rules as EncryptionManager; values of one can't be read by
    /// the other.
    /// </summary>
    public static class EncryptionManagerNew
    {
        private const string DefaultPassPhrase = "ERP-EncryptionManagerNew-2021";

        private static readonly Lazy<TextCipher> Cipher = new Lazy<TextCipher>(
            () => new TextCipher(ConfigurationManager.AppSettings["EncryptionKeyNew"] ?? DefaultPassPhrase));

        public static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return plainText;
            }
            return Convert.ToBase64String(Cipher.Value.Encrypt(plainText));
        }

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
    }
}
