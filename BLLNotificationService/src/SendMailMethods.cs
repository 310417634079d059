/*
 * Sends HTML email over SMTP, turning images referenced in the body into inline parts and
 * optionally adding birthday and signature images from a report folder; it also password-protects
 * PDFs and writes a daily error log file. Both public send methods follow one flow. When the port
 * is "465" they hand off to SenEmailByPort465, which uses the EASendMail client. Any other port
 * builds a System.Net.Mail message whose HTML view comes from ConvertEmailBodyToAlternateView.
 * Failure comes back as false with the exception text in reasonError, because SenEmailByPort465
 * itself lets exceptions escape to the caller's catch.
 */
namespace BLL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Net;
    using System.Net.Mail;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    using DAL.NotificationService;

    using iTextSharp.text.pdf;

    using Kendo.Mvc.Extensions;

    using ImportHtmlBodyOptions = EASendMail.ImportHtmlBodyOptions;
    using SmtpConnectType = EASendMail.SmtpConnectType;
    using SmtpMail = EASendMail.SmtpMail;
    using SmtpServer = EASendMail.SmtpServer;

    /// <summary>
    /// ReportPath is this class's only state and is static, so one value is shared by every caller
    /// in the process. SendMailWithEmbeddedImages reads it on every call, so it should be set
    /// before that method runs.
    /// </summary>
    public static class SendMailMethods
    {
        /// <summary>
        /// Gets or sets directory for report file that use for email attachment.
        /// </summary>
        public static string ReportPath { get; set; }

        /// <summary>
        /// The send mail with embedded images.
        /// </summary>
        /// <param name="to">mail addresses.</param>
        /// <param name="bcc">mail addresses. (blind carbon copy)</param>
        /// <param name="cc">mail addresses. (carbon copy)</param>
        /// <param name="attachments">attachments.</param>
        /// <param name="subject">email subject.</param>
        /// <param name="mailBody">Email content.</param>
        /// <param name="imagePhysicalPath">Path of directory that contain all inner images use for email body.</param>
        /// <param name="userName">smtp server mail username.</param>
        /// <param name="from">sender email address.</param>
        /// <param name="password">smtp server password.</param>
        /// <param name="displayName">display name for sender email.</param>
        /// <param name="portNo">smtp server port number.</param>
        /// <param name="serverName">smtp server url.</param>
        /// <param name="reasonError">reference for results whether successful or not.</param>
        /// <returns>If send email was successful returns true , otherwise false</returns>
        public static bool SendMailWithEmbeddedImages(List<MailAddress> to, List<MailAddress> bcc, List<MailAddress> cc, List<Attachment> attachments, string subject, string mailBody, string imagePhysicalPath, string userName, string from, string password, string displayName, string portNo, string serverName, ref string reasonError, bool enableSsl)
        {
            try
            {
                // This is an exact string comparison. "465" goes to the EASendMail path with an
                // empty report folder, template 0 and no employee code, so no birthday image is
                // handled there. Any other text, including " 465", falls through to
                // System.Net.Mail.
                if (portNo == "465")
                {
                    // Port 465 is implicit TLS, using the wrong port will cause the email client to hang when connecting/sending
                    return SenEmailByPort465(to, bcc, cc, attachments, subject, mailBody, imagePhysicalPath, userName, from, password, displayName, portNo, serverName, string.Empty, 0, null);
                }

                // Port 587 is Explicit TLS, ensure mailSettings maps to ESMTP or explicitly set
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12
                                                       | SecurityProtocolType.Tls13;

                // The TLS 1.2 and 1.3 setting just above is made on ServicePointManager, which is
                // process-wide and stays in effect for later connections too, not only this one.
                using (var smtpClient = new SmtpClient(serverName))
                {
                    var mailMessage = new MailMessage
                    {
                        From = new MailAddress(from, displayName),
                    };
                    // Null recipient lists are skipped. If To, Bcc and CC together hold no
                    // address, Send throws and the catch turns that into a false result.
                    if (to != null)
                    {
                        foreach (var mailAddress in to)
                        {
                            mailMessage.To.Add(mailAddress);
                        }
                    }

                    if (bcc != null)
                    {
                        foreach (var mailAddress in bcc)
                        {
                            mailMessage.Bcc.Add(mailAddress);
                        }
                    }

                    if (cc != null)
                    {
                        foreach (var mailAddress in cc)
                        {
                            mailMessage.CC.Add(mailAddress);
                        }
                    }

                    // The Attachment objects are added as given, so their content streams are read
                    // at Send time and must still be open then.
                    if (attachments != null && attachments.Count > 0)
                    {
                        foreach (var attachment in attachments)
                        {
                            mailMessage.Attachments.Add(attachment);
                        }
                    }

                    // Passing template -1 means the birthday image is never embedded here. A
                    // Signature.png in the static ReportPath is still appended inside every
                    // closing div.
                    var alternateView = ConvertEmailBodyToAlternateView(mailBody, imagePhysicalPath, ReportPath, -1, null);

                    mailMessage.AlternateViews.Add(alternateView);
                    mailMessage.Subject = subject;
                    mailMessage.IsBodyHtml = true;

                    // The SendGrid host is matched by exact name and always gets the fixed
                    // "apikey" user, ignoring userName and password. Other hosts get credentials
                    // only when both userName and password are non-empty; otherwise the client
                    // keeps its default credential setting.
                    if (serverName == "smtp.sendgrid.net")
                    {
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new NetworkCredential("apikey", "<SENDGRID_API_KEY>");
                    }
                    else if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
                    {
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new NetworkCredential(userName, password);
                    }

                    // Non-numeric text makes Convert.ToInt32 throw FormatException, and the catch
                    // turns that into false. A null portNo converts to 0, which the Port setter
                    // rejects with an exception that is caught the same way.
                    smtpClient.Port = Convert.ToInt32(portNo);
                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtpClient.EnableSsl = enableSsl;
                    // A timeout of int.MaxValue milliseconds means Send effectively waits without
                    // limit on a stalled server.
                    smtpClient.Timeout = int.MaxValue;

                    smtpClient.Send(mailMessage);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // This method returns the full exception text, including the stack trace.
                // SendMailWithEmbeddedImagesWithAttachReport returns only the message.
                reasonError = ex.ToString();
                return false;
            }
            finally
            {
                // This runs on every exit, including the 465 path and failures. It clears any
                // process-wide certificate validation callback so that callback does not apply to
                // later connections.
                ServicePointManager.ServerCertificateValidationCallback = null;
            }
        }

        /// <summary>
        /// The send mail with embedded images.
        /// </summary>
        /// <param name="to">mail addresses.</param>
        /// <param name="bcc">mail addresses. (blind carbon copy)</param>
        /// <param name="cc">mail addresses. (carbon copy)</param>
        /// <param name="attachments">attachments.</param>
        /// <param name="subject">email subject.</param>
        /// <param name="mailBody">Email content.</param>
        /// <param name="imagePhysicalPath">Path of directory that contain all inner images use for email body.</param>
        /// <param name="userName">smtp server mail username.</param>
        /// <param name="from">sender email address.</param>
        /// <param name="password">smtp server password.</param>
        /// <param name="displayName">display name for sender email.</param>
        /// <param name="portNo">smtp server port number.</param>
        /// <param name="serverName">smtp server url.</param>
        /// <param name="reasonError">reference for results whether successful or not.</param>
        /// <returns>If send email was successful returns true , otherwise false</returns>
        public static bool SendMailWithEmbeddedImagesWithAttachReport(List<MailAddress> to, List<MailAddress> bcc, List<MailAddress> cc, List<Attachment> attachments, string subject, string mailBody
            , string imagePhysicalPath, string userName, string from, string password, string displayName, string portNo, string serverName, string reportPath, bool enableSsl, int templateType, int employeeCode, ref string reasonError)
        {
            try
            {
                // Unlike the other public method, this one passes reportPath, templateType and
                // employeeCode through. The 465 path therefore also inserts, and later deletes,
                // the birthday image.
                if (portNo == "465")
                {
                    // Port 465 is implicit TLS, using the wrong port will cause the email client to hang when connecting/sending
                    return SenEmailByPort465(to, bcc, cc, attachments, subject, mailBody, imagePhysicalPath, userName, from, password, displayName, portNo, serverName, reportPath, templateType, employeeCode);
                }

                // Port 587 is Explicit TLS, ensure mailSettings maps to ESMTP or explicitly set
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12
                                                       | SecurityProtocolType.Tls13;

                using (var smtpClient = new SmtpClient(serverName))
                {
                    var mailMessage = new MailMessage
                    {
                        From = new MailAddress(from, displayName),
                    };
                    if (to != null)
                    {
                        foreach (var mailAddress in to)
                        {
                            mailMessage.To.Add(mailAddress);
                        }
                    }

                    if (bcc != null)
                    {
                        foreach (var mailAddress in bcc)
                        {
                            mailMessage.Bcc.Add(mailAddress);
                        }
                    }

                    if (cc != null)
                    {
                        foreach (var mailAddress in cc)
                        {
                            mailMessage.CC.Add(mailAddress);
                        }
                    }

                    if (attachments != null && attachments.Count > 0)
                    {
                        foreach (var attachment in attachments)
                        {
                            mailMessage.Attachments.Add(attachment);
                        }
                    }

                    // This uses the reportPath argument, not the static ReportPath.
                    var alternateView = ConvertEmailBodyToAlternateView(mailBody, imagePhysicalPath, reportPath, templateType, employeeCode);

                    mailMessage.AlternateViews.Add(alternateView);
                    mailMessage.Subject = subject;
                    mailMessage.IsBodyHtml = true;
                    if (serverName == "smtp.sendgrid.net")
                    {
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new NetworkCredential("apikey", "<SENDGRID_API_KEY>");
                    }
                    else if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
                    {
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new NetworkCredential(userName, password);
                    }
                    smtpClient.Port = Convert.ToInt32(portNo);
                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtpClient.EnableSsl = enableSsl;
                    smtpClient.Timeout = int.MaxValue;

                    smtpClient.Send(mailMessage);
                    // LinkedResources created from file names hold those files open, and disposing
                    // the view releases them. The dispose must come before the deletes below, or
                    // the birthday file can still be locked and File.Delete would throw.
                    alternateView.Dispose();
                    // For template 10, both BirthDate_{code}.png and a BirthDate_1_{code}.png
                    // variant are removed after a successful send. If Send throws, the catch
                    // returns first and the files stay. If a delete throws after sending, the
                    // result is false even though the mail went out.
                    if (templateType == 10 && System.IO.File.Exists($@"{reportPath}\{System.IO.Path.GetFileName($"BirthDate_{employeeCode}.png")}"))
                    {
                        File.Delete($@"{reportPath}\{System.IO.Path.GetFileName($"BirthDate_{employeeCode}.png")}");
                    }

                    if (templateType == 10 && System.IO.File.Exists($@"{reportPath}\{System.IO.Path.GetFileName($"BirthDate_1_{employeeCode}.png")}"))
                    {
                        File.Delete($@"{reportPath}\{System.IO.Path.GetFileName($"BirthDate_1_{employeeCode}.png")}");
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                reasonError = ex.Message.ToString();
                return false;
            }
        }

        /// <summary>
        /// use for connect inner image use in email body (inner image means embedded images)
        /// </summary>
        /// <param name="body">Email content.</param>
        /// <param name="physicalPath">Mailbody inner images</param>
        /// <returns>Return AlternateView that contain Email content and inner images.</returns>
        private static AlternateView ConvertEmailBodyToAlternateView(string body, string physicalPath, string reportPath, int templateType,int? employeeCode)
        {
            // Each non-cid image src in the body is rewritten to a cid reference, and the matching
            // file under physicalPath becomes a linked resource. Afterwards, birthday and
            // signature images from reportPath may be appended, and everything is wrapped in one
            // HTML view.
            var index = 0;
            var resources = new List<LinkedResource>();

            while (true)
            {
                // The search resumes one character past each found tag (see the end of the loop),
                // so each "<img" is visited once even though the body is rewritten during the
                // scan.
                index = body.IndexOf("<img", index, StringComparison.OrdinalIgnoreCase);
                if (index == -1) break;

                var stlocation = body.IndexOf("src", index, StringComparison.OrdinalIgnoreCase);
                if (stlocation > -1)
                {
                    // Adding 5 skips src=" so that start lands on the first character of the
                    // value; the value must directly follow src= inside double quotes. Example:
                    // for <img src="img/logo.jpg"> at index 0, src is at 5, start is 10, and the
                    // next quote closes the value img/logo.jpg.
                    var start = stlocation + 5;
                    var end = body.IndexOf("\"", start, StringComparison.OrdinalIgnoreCase);
                    // Values already starting with cid: are left alone. Once a path is replaced,
                    // later tags using the same path are not processed again.
                    if (end > -1 && !body.Substring(start, end - start).StartsWith("cid:", StringComparison.OrdinalIgnoreCase))
                    {
                        var imglocation = body.Substring(start, end - start);
                        // The content id is built from the position of src; in the example above
                        // it becomes pic5.
                        var myId = "pic" + stlocation.ToString();
                        // Replace swaps every occurrence of the path anywhere in the body, not
                        // only inside this tag.
                        body = body.Replace(imglocation, "cid:" + myId);
                        // physicalPath is joined by plain concatenation, so it needs a trailing
                        // directory separator. If the file is missing, the src is still rewritten
                        // to a cid with no matching resource. Every image is labelled image/jpeg
                        // whatever its real format.
                        if (System.IO.File.Exists(physicalPath + System.IO.Path.GetFileName(imglocation)))
                        {
                            var rec = new LinkedResource(physicalPath + System.IO.Path.GetFileName(imglocation), "image/jpeg") { ContentId = myId };
                            resources.Add(rec);
                        }
                    }
                }

                index = index + 1;
            }

            if (!string.IsNullOrEmpty(reportPath))
            {
                // The birthday image is embedded only for template 10 with an employee code. Its
                // paragraph is inserted before every closing div, so a body with three divs shows
                // it three times, all pointing at the single picConvert resource.
                if (templateType == 10 && employeeCode!=null && System.IO.File.Exists($@"{reportPath}\{System.IO.Path.GetFileName($"BirthDate_{employeeCode}.png")}"))
                {
                    body = body.Replace("</div>", "<p><img src='cid:picConvert' /></p></div>");
                    var rec = new LinkedResource(reportPath + @"\" + System.IO.Path.GetFileName($"BirthDate_{employeeCode}.png"), "image/jpeg")
                    {
                        ContentId = "picConvert"
                    };
                    resources.Add(rec);
                }

                // This check comes after the birthday image, so when both apply the signature
                // paragraph follows the birthday image inside each div. In a body with no closing
                // div, neither image appears, but the resources are still attached.
                if (System.IO.File.Exists($@"{reportPath}\{System.IO.Path.GetFileName("Signature.png")}"))
                {
                    body = body.Replace("</div>", "<p style='direction: ltr'><img src='cid:picSignature' /></p></div>");
                    var rec = new LinkedResource(reportPath + @"\" + System.IO.Path.GetFileName("Signature.png"), "image/jpeg")
                    {
                        ContentId = "picSignature"
                    };
                    resources.Add(rec);
                }
            }

            var alternateView = AlternateView.CreateAlternateViewFromString(body, null, "text/html");
            alternateView.LinkedResources.AddRange(resources);
            return alternateView;
        }

        /// <summary>
        /// Use for Send Email By Port 465
        /// </summary>
        /// <param name="to">mail addresses.</param>
        /// <param name="bcc">mail addresses. (blind carbon copy)</param>
        /// <param name="cc">mail addresses. (carbon copy)</param>
        /// <param name="attachments">attachments.</param>
        /// <param name="subject">email subject.</param>
        /// <param name="mailBody">Email content.</param>
        /// <param name="imagePhysicalPath">Path of directory that contain all inner images use for email body.</param>
        /// <param name="userName">smtp server mail username.</param>
        /// <param name="from">sender email address.</param>
        /// <param name="password">smtp server password.</param>
        /// <param name="displayName">display name for sender email.</param>
        /// <param name="portNo">smtp server port number.</param>
        /// <param name="serverName">smtp server url.</param>
        private static bool SenEmailByPort465(List<MailAddress> to, List<MailAddress> bcc, List<MailAddress> cc, List<Attachment> attachments,
            string subject, string mailBody, string imagePhysicalPath, string userName, string from, string password, string displayName
            , string portNo,
            string serverName, string reportPath, int templateType, int? employeeCode)
        {
            // On this path addresses are passed as plain strings, so display names held in the
            // MailAddress objects are not carried over.
            var oMail = new SmtpMail("TryIt") { From = from };
            if (to != null)
                foreach (var t in to) { oMail.To.Add(t.Address); }
            if (cc != null)
                foreach (var t in cc) { oMail.Cc.Add(t.Address); }
            if (bcc != null)
                foreach (var t in bcc) { oMail.Bcc.Add(t.Address); }
            // Each attachment's content stream is read to the end, and the reader then closes that
            // stream. The same Attachment objects cannot be read again after this call.
            if (attachments != null)
                foreach (var t in attachments) { oMail.AddAttachment(t.Name, UseBinaryReader(t.ContentStream)); }
            // Image sources are reduced to bare file names so ImportHtml can resolve them against
            // imagePhysicalPath. The birthday and signature images are added with absolute paths.
            var finalMailBody = FixEmailBodyImagePath(mailBody, reportPath, employeeCode);
            // ImportLocalPictures embeds the referenced local image files into the message, and
            // ImportCss pulls referenced style sheets in as well.
            oMail.ImportHtml(finalMailBody, imagePhysicalPath, ImportHtmlBodyOptions.ImportLocalPictures | ImportHtmlBodyOptions.ImportCss);
            oMail.Subject = subject;
            // ConnectSSLAuto lets the library choose between a direct TLS connection and upgrading
            // after connecting. portNo is parsed with Convert.ToInt32 as on the other path.
            var smtpServer = new SmtpServer(serverName) { User = userName, Password = password, Port = Convert.ToInt32(portNo), ConnectType = SmtpConnectType.ConnectSSLAuto };

            var oSmtp = new EASendMail.SmtpClient();
            oSmtp.SendMail(smtpServer, oMail);
            // This cleanup matches the one in SendMailWithEmbeddedImagesWithAttachReport and runs
            // only after SendMail returns. Any failure throws out of this method to the caller's
            // catch.
            if (templateType == 10 && System.IO.File.Exists($@"{reportPath}\{System.IO.Path.GetFileName($"BirthDate_{employeeCode}.png")}"))
            {
                File.Delete($@"{reportPath}\{System.IO.Path.GetFileName($"BirthDate_{employeeCode}.png")}");
            }

            if (templateType == 10 && System.IO.File.Exists($@"{reportPath}\{System.IO.Path.GetFileName($"BirthDate_1_{employeeCode}.png")}"))
            {
                File.Delete($@"{reportPath}\{System.IO.Path.GetFileName($"BirthDate_1_{employeeCode}.png")}");
            }
            // This line is reached only on success. Failures are signalled by exceptions, never by
            // a false result.
            return true;
        }

        /// <summary>
        /// Reads the whole stream into a byte array.
        /// </summary>
        public static byte[] UseBinaryReader(Stream stream)
        {
            // Disposing the reader also closes the stream. The stream must support Length, and
            // reading starts at the current position, so a position past 0 yields fewer bytes than
            // Length.
            using (BinaryReader portraitBinary = new BinaryReader(stream))
            {
                var file = portraitBinary.ReadBytes((int)stream.Length);
                return file;
            }
        }



        /// <summary>
        /// Fix Email Body Image Path
        /// </summary>
        private static string FixEmailBodyImagePath(string body, string reportPath, int? employeeCode)
        {
            var index = 0;
            while (true)
            {
                // This is the same double-quoted src scan as in ConvertEmailBodyToAlternateView,
                // but here every value is rewritten, including cid ones.
                index = body.IndexOf("<img", index, StringComparison.OrdinalIgnoreCase);
                if (index == -1)
                {
                    break;
                }

                var stlocation = body.IndexOf("src", index, StringComparison.OrdinalIgnoreCase);
                if (stlocation > -1)
                {
                    var start = stlocation + 5;
                    var end = body.IndexOf("\"", start, StringComparison.OrdinalIgnoreCase);
                    if (end > -1)
                    {
                        var imglocation = body.Substring(start, end - start);

                        body = body.Replace(imglocation, imglocation.Split('/')[imglocation.Split('/').Length - 1]);
                    }
                }

                index = index + 1;
            }

            if (!string.IsNullOrEmpty(reportPath))
            {
                // Unlike the alternate-view path, templateType is not checked here, only that an
                // employee code is given and its BirthDate file exists. The src is the full
                // backslash-joined path in reportPath.
                var reportPathImgProfile = $@"{reportPath}\{System.IO.Path.GetFileName($"BirthDate_{employeeCode}.png")}";
                if (employeeCode != null && System.IO.File.Exists(reportPathImgProfile))
                {
                    // The paragraph is inserted before every closing div, with a single-quoted
                    // src, after the scan above has finished.
                    body = body.Replace("</div>", "<p><img src='" + reportPathImgProfile + "' /></p></div>");
                }


                var reportPathImgSign = $@"{reportPath}\{System.IO.Path.GetFileName("Signature.png")}";
                if (System.IO.File.Exists(reportPathImgSign))
                {
                    body = body.Replace("</div>", "<p style='direction: ltr'><img src='" + reportPathImgSign + "' /></p></div>");
                }
            }

            return body;
        }
        /// <summary>
        /// Use PdfEncryptor
        /// </summary>
        public static byte[] ProtectPDF(Stream originalPdf, string password)
        {
            using (var outputStream = new MemoryStream())
            {
                var reader = new PdfReader(originalPdf);

                // Encryption uses 128-bit strength (the true argument), the same password as both
                // user and owner password, and grants only the screen-reader permission. Printing
                // and copying therefore need the owner password.
                PdfEncryptor.Encrypt(
                    reader
                    , outputStream
                    , true
                    , password
                    , password
                    , PdfWriter.AllowScreenReaders);

                return outputStream.ToArray();
            }
        }


        /// <summary>
        /// Create File and writ error
        /// </summary>
        private static void CreateErrorFileAndWritErro(Exception ex, string asyncError)
        {
            // There is one log file per local date, in an Error folder under the application's
            // base directory. The folder must already exist, since neither branch below creates
            // it.
            string fileName = @"\Error\Error" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
            // The first write of the day creates the file and later writes append to it. Each
            // entry holds the exception text, asyncError and the current time, wrapped in CRLF
            // line breaks.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + fileName))
            {
                var sw = File.CreateText(AppDomain.CurrentDomain.BaseDirectory + fileName);
                sw.Write("\r\n" + ex + asyncError + DateTime.Now + "\r\n");
                sw.Close();
            }
            else
            {
                var sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + fileName, true);
                sw.Write("\r\n" + ex + asyncError + DateTime.Now + "\r\n");
                sw.Close();
            }
        }
    }
}
