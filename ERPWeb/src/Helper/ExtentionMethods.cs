/*
 * Extension and helper methods for outgoing HTML mail, Razor template rendering, HTML tag
 * stripping and turning an object into a URL query string. Both send methods build the message
 * from mail settings. If the port is 465 and the caller allows it, they hand it to the EASendMail
 * sender; otherwise they build a System.Net.Mail message whose img sources are rewritten to cid:
 * references, each backed by an image file linked from a physical folder. The EASendMail path
 * instead cuts each img source down to its file name and lets ImportHtml load the pictures from
 * that folder. Both public send methods catch failures and return false with an error text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using Models.Base;
using System.Net.Mail;
using System.Reflection;
using BLL.Base;
using System.Text;
using System.Text.RegularExpressions;
using RazorEngine;
using System.Web.Configuration;
using Models.Common;

namespace ERPWeb.Helper
{
    /// <summary>
    /// Static so its members can be called as extension methods on string, EmailSettings and
    /// object.
    /// </summary>
    public static class ExtentionMethods
    {
        #region Email

        public static string RazorParse(this string body, object model)
        {
            // Prepends an @model directive naming the model's runtime type, so the template
            // compiles against that type; a null model throws here at GetType.
            return Razor.Parse("@model " + model.GetType().FullName + Environment.NewLine + body, model);
        }

        public static string RazorParse<T>(this string body, T model)
        {
            // The cast sends this to the non-generic overload, so the directive uses the runtime
            // type, not T.
            return body.RazorParse((object)model);
        }

        public static string HTMLStripper(this string body)
        {
            // The lazy pattern removes each run from < up to the first following >. Since . does
            // not match a newline, a tag split over lines is left in. Entities other than &nbsp;
            // stay encoded.
            string noHTML = Regex.Replace(body, "<.*?>", string.Empty);
            return noHTML.Replace("&nbsp;", " ");
        }

        /// <summary>
        /// Returns true once the server accepts the message, or false with the exception message in
        /// errorMessage; errorMessage is empty on success.
        /// </summary>
        public static bool SendMailWithEmbeddedImages(this EmailSettings emailSettings, List<MailAddress> to, List<MailAddress> cc, List<MailAddress> bcc,
            List<Attachment> attachments, string subject, string mailBody, string imagePhysicalPath, bool canWorkBy465, out string errorMessage)
        {
            errorMessage = string.Empty;

            try
            {
                // System.Net.Mail.SmtpClient does not offer TLS from the start of the connection,
                // which port 465 expects, so that case goes to the EASendMail sender; canWorkBy465
                // lets callers keep the built-in client. The check comes before the protocol line,
                // so that path leaves the setting untouched.
                if (emailSettings.PortNumber == 465 & canWorkBy465)
                {
                    return SenEmailByPort465(emailSettings, to, cc, bcc, attachments, subject, mailBody, imagePhysicalPath);
                    
                }

                // ServicePointManager is process-wide, so this limits the TLS versions of every
                // later connection in the application, not just this mail.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 |
                                                       System.Net.SecurityProtocolType.Tls13;

                using (SmtpClient smtp = new SmtpClient(emailSettings.HostName, emailSettings.PortNumber))
                {
                    MailMessage mail = new MailMessage();

                    mail.From = new MailAddress(emailSettings.FromAddress, emailSettings.DisplayName);

                    if (to != null)
                    {
                        foreach (MailAddress mailAddress in to)
                        {
                            mail.To.Add(mailAddress);
                        }
                    }

                    if (cc != null)
                    {
                        foreach (MailAddress mailAddress in cc)
                        {
                            mail.CC.Add(mailAddress);
                        }
                    }

                    if (bcc != null)
                    {
                        foreach (MailAddress mailAddress in bcc)
                        {
                            mail.Bcc.Add(mailAddress);
                        }
                    }

                    if (attachments != null)
                    {
                        foreach (Attachment item in attachments)
                        {
                            mail.Attachments.Add(item);
                        }
                    }

                    // Carries the HTML body with its images as linked resources; the files are
                    // opened from imagePhysicalPath, so a missing file throws and is reported
                    // through errorMessage.
                    AlternateView alternateView = ConvertEmailBodyToAlternateView(mailBody, imagePhysicalPath);
                    mail.AlternateViews.Add(alternateView);

                    mail.Subject = subject;
                    mail.IsBodyHtml = true;

                    // For this host the user name is the fixed word apikey with a fixed key, and
                    // UserName and Password are ignored. Elsewhere credentials are set only when
                    // both are non-empty; otherwise the client's defaults stay.
                    if (emailSettings.HostName == "smtp.sendgrid.net")
                    {
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = new System.Net.NetworkCredential("apikey", "SENDGRID_API_KEY_PLACEHOLDER");

                    }
                    else if (!string.IsNullOrEmpty(emailSettings.UserName) && !string.IsNullOrEmpty(emailSettings.Password))
                    {
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = new System.Net.NetworkCredential(emailSettings.UserName, emailSettings.Password);
                    }

                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtp.EnableSsl = emailSettings.EnableSsl;
                    // Int32.MaxValue milliseconds is about 24.8 days, so Send effectively waits
                    // for the server without a limit.
                    smtp.Timeout = Int32.MaxValue;
                    smtp.Send(mail);

                    return true;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message.ToString();
                return false;
            }
        }
        /// <summary>
        /// Sends through EASendMail, ignoring DisplayName and EnableSsl, since ConnectSSLAuto picks
        /// the TLS mode. It does not catch, so errors reach the caller's catch, and it returns true
        /// whenever SendMail returns.
        /// </summary>
        private static bool SenEmailByPort465(EmailSettings emailSettings, List<MailAddress> to, List<MailAddress> cc, List<MailAddress> bcc,
            List<Attachment> attachments, string subject, string mailBody, string imagePhysicalPath)
        {

            EASendMail.SmtpMail mail = new EASendMail.SmtpMail("TryIt");
            mail.From = emailSettings.FromAddress;
            if (to != null)
            {
                foreach (MailAddress mailAddress in to)
                {
                    // Only the bare address is copied, so recipients' display names are dropped.
                    mail.To.Add(mailAddress.Address);
                }
            }

            if (cc != null)
            {
                foreach (MailAddress mailAddress in cc)
                {
                    mail.Cc.Add(mailAddress.Address);
                }
            }

            if (bcc != null)
            {
                foreach (MailAddress mailAddress in bcc)
                {
                    mail.Bcc.Add(mailAddress.Address);
                }
            }
            if (attachments != null)
            {
                foreach (System.Net.Mail.Attachment attachment in attachments)
                {
                    // UseBinaryReader reads each attachment stream and closes it, so these
                    // Attachment objects cannot be read again afterwards.
                    mail.AddAttachment(attachment.Name, UseBinaryReader(attachment.ContentStream));
                }
            }
            // ImportHtml looks for local pictures under imagePhysicalPath, so each src is first
            // reduced to its file name.
            string body = FixEmailBodyImagePath(mailBody);
            mail.ImportHtml(body, imagePhysicalPath, EASendMail.ImportHtmlBodyOptions.ImportLocalPictures | EASendMail.ImportHtmlBodyOptions.ImportCss);
           
                mail.Subject = subject;
                // Your SMTP server address
                EASendMail.SmtpServer smtp = new EASendMail.SmtpServer(emailSettings.HostName);
                // User and password for ESMTP authentication
                smtp.User = emailSettings.UserName;
                smtp.Password = emailSettings.Password;
                smtp.Port = emailSettings.PortNumber;
                smtp.ConnectType = EASendMail.SmtpConnectType.ConnectSSLAuto;
                EASendMail.SmtpClient client = new EASendMail.SmtpClient();

                client.SendMail(smtp, mail);


            return true;

        }

        /// <summary>
        /// Reads Length bytes starting at the current position, so the stream must support Length.
        /// Disposing the reader also closes the stream. If the position is past the start, fewer
        /// bytes come back.
        /// </summary>
        public static byte[] UseBinaryReader(Stream stream)
        {
            byte[] content;
            using (BinaryReader reader = new BinaryReader(stream))
            {
                content = reader.ReadBytes((int)stream.Length);
            }
            return content;
        }


        /// <summary>
        /// Expects each source written as src="..." and skips the five characters of src=" to reach
        /// the value. Example: src="images/mail/logo.png" gives logo.png. Replace changes every
        /// occurrence of that path text in the body, not only the one in this tag.
        /// </summary>
        private static string FixEmailBodyImagePath(string body)
        {
            int startAt = 0;
            while (true)
            {
                startAt = body.IndexOf("<img", startAt, StringComparison.OrdinalIgnoreCase);

                if (startAt == -1)
                {
                    break;
                }

                int srcAt = body.IndexOf("src", startAt, StringComparison.OrdinalIgnoreCase);
                if (srcAt > -1)
                {
                    int startSrc = srcAt + 5; //5 is consider for "src=""
                    int endSrc = body.IndexOf(@"""", startSrc, StringComparison.OrdinalIgnoreCase);

                    if (endSrc > -1)
                    {
                        string currentSrc = body.Substring(startSrc, endSrc - startSrc);

                        body = body.Replace(currentSrc, currentSrc.Split('/')[currentSrc.Split('/').Length - 1]);
                    }

                }

                // Steps past the current <img so the next IndexOf finds the following tag.
                startAt++;
            }
            return body;
        }

        /// <summary>
        /// Worked example: in the body &lt;img src="images/logo.png"&gt;, srcAt is 5 and startSrc
        /// is 10. The value becomes cid:pic5, and a linked resource loads physicalPath + logo.png
        /// with Content-Id pic5. physicalPath is joined with no separator added, so it must end in
        /// one.
        /// </summary>
        private static AlternateView ConvertEmailBodyToAlternateView(string body, string physicalPath)
        {
            int startAt = 0;
            List<LinkedResource> linkedResources = new List<LinkedResource>();

            while (true)
            {
                startAt = body.IndexOf("<img", startAt, StringComparison.OrdinalIgnoreCase);

                if (startAt == -1)
                {
                    break;
                }

                int srcAt = body.IndexOf("src", startAt, StringComparison.OrdinalIgnoreCase);
                if (srcAt > -1)
                {
                    int startSrc = srcAt + 5; //5 is consider for "src=""
                    int endSrc = body.IndexOf(@"""", startSrc, StringComparison.OrdinalIgnoreCase);

                    if (endSrc > -1)
                    {
                        string currentSrc = body.Substring(startSrc, endSrc - startSrc);

                        //Create content Id
                        string contentId = "pic" + srcAt;

                        //Replace the  image src with the content Id
                        body = body.Substring(0, startSrc) + "cid:" + contentId + body.Substring(endSrc);

                        // Every image is declared as image/jpeg, whatever the file's format.
                        LinkedResource newLinkedResrouce = new LinkedResource(physicalPath + Path.GetFileName(currentSrc), "image/jpeg");

                        newLinkedResrouce.ContentId = contentId;

                        linkedResources.Add(newLinkedResrouce);

                    }

                }

                startAt++;
            }

            // Built from the rewritten body, so its cid: references match the Content-Ids of the
            // linked resources.
            AlternateView alternateView = AlternateView.CreateAlternateViewFromString(body, null, "text/html");

            foreach (LinkedResource item in linkedResources)
            {
                alternateView.LinkedResources.Add(item);
            }

            return alternateView;
        }
        #endregion
        /// <summary>
        /// Builds ?name=value&amp;... from each public property whose value is non-null, escaping
        /// both names and values. An object with no such property gives an empty string, not a lone
        /// ?.
        /// </summary>
        public static string ToQueryString(this object obj)
        {
            StringBuilder builder = new StringBuilder();

            foreach (var prop in obj.GetType().GetProperties())
            {
                object value = prop.GetValue(obj, null);
                if (value != null)
                {
                    string val = "";
                    if (prop.PropertyType == typeof(DateTime) || prop.PropertyType == typeof(DateTime?))
                    {
                        DateTime dt = Convert.ToDateTime(value);
                        // A value exactly at midnight is written as a date only (yyyy-MM-dd); any
                        // time of day adds HH:mm:ss.
                        string formatString = dt.TimeOfDay.TotalSeconds > 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd";
                        val = dt.ToString(formatString);
                    }
                    else
                    {
                        val = value.ToString();
                    }

                    if (prop.Name == "SrchTransactionCode" && !string.IsNullOrEmpty(value.ToString()))
                    {
                        // This property's value is encrypted with EncryptUrl, and the result is
                        // then escaped like the others.
                        val = EncryptionManager.EncryptUrl(value.ToString());
                    }

                    builder.Append(Uri.EscapeDataString(prop.Name) + "=" +
                                   Uri.EscapeDataString(val) + "&");
                }
            }
            // Drops the trailing & and puts the ? in front.
            if (builder.Length > 0)
            {
                builder.Remove(builder.Length - 1, 1);
                builder.Insert(0, "?");
            }

            return builder.ToString();
        }


        #region Pay slip
        /// <summary>
        /// Follows the same flow as SendMailWithEmbeddedImages, but settings come from a
        /// SendPaySlipMailConfig and the user name doubles as the from address. errorMessage gets
        /// the full exception text including the stack trace and is left unchanged on success. The
        /// TLS protocol setting is not touched here.
        /// </summary>
        public static bool SendPaySlipMailWithEmbeddedImages(List<MailAddress> to, List<MailAddress> bcc, List<MailAddress> cc,
            List<Attachment> attachments, string subject, string mailBody, string imagePhysicalPath,
            SendPaySlipMailConfig sendPaySlipMailConfig, ref string errorMessage)
        {
            EmailSettings emailSettings = new EmailSettings();
            emailSettings.HostName = sendPaySlipMailConfig.HostName;
            emailSettings.UserName = sendPaySlipMailConfig.UserName;
            emailSettings.FromAddress = sendPaySlipMailConfig.UserName;
            emailSettings.Password = sendPaySlipMailConfig.Password;
            // These conversions run before the try, so a port or SSL flag that fails to convert
            // throws to the caller instead of returning false.
            emailSettings.PortNumber = Convert.ToInt32(sendPaySlipMailConfig.Port);
            emailSettings.DisplayName = sendPaySlipMailConfig.DisplayName;
            emailSettings.EnableSsl = Convert.ToBoolean(sendPaySlipMailConfig.IsEnableSSL);

            try
            {
                // The parameters list bcc before cc, but they are passed to the port 465 sender in
                // its cc, bcc order.
                if (emailSettings.PortNumber == 465 && sendPaySlipMailConfig.CanWorkBy465)
                {
                    return SenEmailByPort465(emailSettings, to, cc, bcc, attachments, subject, mailBody, imagePhysicalPath);
                }

                using (SmtpClient smtp = new SmtpClient(emailSettings.HostName, emailSettings.PortNumber))
                {
                    MailMessage mail = new MailMessage();

                    mail.From = new MailAddress(emailSettings.UserName, emailSettings.DisplayName);

                    if (to != null)
                    {
                        foreach (MailAddress mailAddress in to)
                        {
                            mail.To.Add(mailAddress);
                        }
                    }

                    if (bcc != null)
                    {
                        foreach (MailAddress mailAddress in bcc)
                        {
                            mail.Bcc.Add(mailAddress);
                        }
                    }

                    if (cc != null)
                    {
                        foreach (MailAddress mailAddress in cc)
                        {
                            mail.CC.Add(mailAddress);
                        }
                    }

                    if (attachments != null)
                    {
                        foreach (Attachment item in attachments)
                        {
                            mail.Attachments.Add(item);
                        }
                    }

                    AlternateView alternateView = ConvertEmailBodyToAlternateView(mailBody, imagePhysicalPath);
                    mail.AlternateViews.Add(alternateView);

                    mail.Subject = subject;
                    mail.IsBodyHtml = true;

                    if (emailSettings.HostName == "smtp.sendgrid.net")
                    {
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = new System.Net.NetworkCredential("apikey", "SENDGRID_API_KEY_PLACEHOLDER");

                    }
                    else if (!string.IsNullOrEmpty(emailSettings.UserName) && !string.IsNullOrEmpty(emailSettings.Password))
                    {
                        smtp.UseDefaultCredentials = false;
                        smtp.Credentials = new System.Net.NetworkCredential(emailSettings.UserName, emailSettings.Password);
                    }

                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtp.EnableSsl = emailSettings.EnableSsl;
                    smtp.Timeout = Int32.MaxValue;
                    smtp.Send(mail);

                    return true;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return false;
            }
        }
        #endregion
    }
}
