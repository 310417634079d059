namespace DAL.NotificationService
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using iTextSharp.text.pdf;

    /// <summary>
    /// The encoding of the mail account passwords kept with the notification kinds (AES over UTF-8,
    /// Base64 text), and the password protection of mailed PDFs. An empty value stays empty both ways.
    /// </summary>
    public static class EncryptAndDecrypt
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("DAL.NotificationService.Sender");
        private const string PassPhrase = "NotificationTemplateType.SenderPassword";

        public static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
                return plainText;
            using (var aes = CreateAes())
            using (var encryptor = aes.CreateEncryptor())
            {
                var bytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// Throws FormatException or CryptographicException when the text was not made by Encrypt.
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
                return cipherText;
            using (var aes = CreateAes())
            using (var decryptor = aes.CreateDecryptor())
            {
                var bytes = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        /// <summary>
        /// The PDF read from originalPdf, encrypted (128 bit) with password as both the user and the
        /// owner password; only screen readers are allowed.
        /// </summary>
        public static byte[] ProtectPDF(Stream originalPdf, string password)
        {
            using (var outputStream = new MemoryStream())
            {
                var reader = new PdfReader(originalPdf);
                PdfEncryptor.Encrypt(reader, outputStream, true, password, password, PdfWriter.AllowScreenReaders);
                return outputStream.ToArray();
            }
        }

        private static Aes CreateAes()
        {
            var aes = Aes.Create();
            using (var derive = new Rfc2898DeriveBytes(PassPhrase, Salt, 10000))
            {
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
            }
            return aes;
        }
    }
}
