// Part of the EASendMail stand-in: a mail being composed: sender, recipients, subject, HTML body with its local
// pictures, and attachments. ToMailMessage builds the System.Net.Mail message from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Text.RegularExpressions;

namespace EASendMail
{
    public class SmtpMail
    {
        private readonly List<KeyValuePair<string, byte[]>> _attachments = new List<KeyValuePair<string, byte[]>>();
        private readonly List<LinkedResource> _pictures = new List<LinkedResource>();

        // the licence code of the component; the stand-in needs none
        public SmtpMail(string licenseCode)
        {
        }

        public string From { get; set; }

        public AddressCollection To { get; } = new AddressCollection();

        public AddressCollection Cc { get; } = new AddressCollection();

        public AddressCollection Bcc { get; } = new AddressCollection();

        public string Subject { get; set; }

        /// <summary>
        /// Private in this stub, so the body can be set only through ImportHtml, unlike EASendMail,
        /// where HtmlBody is a public property that can be assigned directly.
        /// </summary>
        private string HtmlBody { get; set; }

        public void AddAttachment(string fileName, byte[] content)
        {
            _attachments.Add(new KeyValuePair<string, byte[]>(fileName, content));
        }

        // Takes the HTML as the body; with ImportLocalPictures each <img src> that names a file under basePath
        // is embedded in the mail and pointed to by cid.
        public void ImportHtml(string html, string basePath, ImportHtmlBodyOptions options)
        {
            _pictures.Clear();
            if ((options & ImportHtmlBodyOptions.ImportLocalPictures) == 0 || string.IsNullOrEmpty(html))
            {
                HtmlBody = html;
                return;
            }

            HtmlBody = Regex.Replace(html, "(<img[^>]*\\ssrc\\s*=\\s*[\"'])([^\"']+)([\"'])", match =>
            {
                var source = match.Groups[2].Value;
                if (source.Contains(":") || string.IsNullOrEmpty(basePath))
                    return match.Value;
                var path = Path.Combine(basePath, source);
                if (!File.Exists(path))
                    return match.Value;

                var picture = new LinkedResource(new MemoryStream(File.ReadAllBytes(path)), MediaTypeFor(path))
                {
                    ContentId = Guid.NewGuid().ToString("N")
                };
                _pictures.Add(picture);
                return match.Groups[1].Value + "cid:" + picture.ContentId + match.Groups[3].Value;
            }, RegexOptions.IgnoreCase);
        }

        internal MailMessage ToMailMessage()
        {
            var message = new MailMessage { From = new MailAddress(From), Subject = Subject, IsBodyHtml = true };
            foreach (var address in To)
                message.To.Add(address);
            foreach (var address in Cc)
                message.CC.Add(address);
            foreach (var address in Bcc)
                message.Bcc.Add(address);

            var view = AlternateView.CreateAlternateViewFromString(HtmlBody ?? "", null, MediaTypeNames.Text.Html);
            foreach (var picture in _pictures)
                view.LinkedResources.Add(picture);
            message.AlternateViews.Add(view);

            foreach (var attachment in _attachments)
                message.Attachments.Add(new Attachment(new MemoryStream(attachment.Value), attachment.Key));
            return message;
        }

        private static string MediaTypeFor(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".png": return "image/png";
                case ".gif": return "image/gif";
                case ".jpg":
                case ".jpeg": return MediaTypeNames.Image.Jpeg;
                default: return MediaTypeNames.Application.Octet;
            }
        }
    }
}
