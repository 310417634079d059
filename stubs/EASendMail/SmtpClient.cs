// Part of the EASendMail stand-in: sends a mail through System.Net.Mail. ConnectSSLAuto asks for TLS;
// System.Net.Mail secures the connection with STARTTLS (it has no implicit-TLS mode).
using System.Net;

namespace EASendMail
{
    public class SmtpClient
    {
        public void SendMail(SmtpServer server, SmtpMail mail)
        {
            using (var message = mail.ToMailMessage())
            using (var client = new System.Net.Mail.SmtpClient(server.Server, server.Port))
            {
                client.EnableSsl = server.ConnectType != SmtpConnectType.ConnectNormal;
                if (!string.IsNullOrEmpty(server.User))
                    client.Credentials = new NetworkCredential(server.User, server.Password);
                client.Send(message);
            }
        }
    }
}
