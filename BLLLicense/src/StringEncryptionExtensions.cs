using BLL.Base;

namespace BLL.License
{
    /// <summary>
    /// The licence values (counts, module licence numbers, the WhatsApp flag) are stored as the
    /// application's encrypted text: these read and write them through EncryptionManager.
    /// </summary>
    public static class StringEncryptionExtensions
    {
        public static string Encrypt(this string plainText)
        {
            return EncryptionManager.Encrypt(plainText);
        }

        public static string Decrypt(this string cipherText)
        {
            return EncryptionManager.Decrypt(cipherText);
        }
    }
}
