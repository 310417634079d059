using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BLL.Base
{
    /// <summary>
    /// AES-256 in CBC mode with PKCS7 padding over UTF-8 text. Key and IV are derived once from a
    /// pass phrase with PBKDF2 (Rfc2898DeriveBytes), so the same text always encrypts to the same
    /// value: stored passwords can be compared and an id keeps one URL.
    /// </summary>
    internal sealed class TextCipher
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("ERP.BLL.Base.TextCipher");
        private const int Iterations = 10000;

        private readonly byte[] key;
        private readonly byte[] iv;

        public TextCipher(string passPhrase)
        {
            using (var derive = new Rfc2898DeriveBytes(passPhrase, Salt, Iterations))
            {
                key = derive.GetBytes(32);
                iv = derive.GetBytes(16);
            }
        }

        public byte[] Encrypt(string plainText)
        {
            using (var aes = CreateAes())
            using (var encryptor = aes.CreateEncryptor())
            {
                var bytes = Encoding.UTF8.GetBytes(plainText);
                return encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Throws CryptographicException when the bytes were not encrypted with this pass phrase.
        /// </summary>
        public string Decrypt(byte[] cipherBytes)
        {
            using (var aes = CreateAes())
            using (var decryptor = aes.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length));
            }
        }

        /// <summary>
        /// Base64 with the URL-safe alphabet (RFC 4648 section 5) and no padding, so the value
        /// needs no escaping in a query string and is unchanged by UrlDecode.
        /// </summary>
        public static string ToUrlBase64(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        public static byte[] FromUrlBase64(string text)
        {
            var base64 = text.Replace('-', '+').Replace('_', '/');
            switch (base64.Length % 4)
            {
                case 2: base64 += "=="; break;
                case 3: base64 += "="; break;
            }
            return Convert.FromBase64String(base64);
        }

        private Aes CreateAes()
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = key;
            aes.IV = iv;
            return aes;
        }
    }
}
