// Part of the EASendMail stand-in: the SMTP server to send through and its logon.
namespace EASendMail
{
    public class SmtpServer
    {
        public SmtpServer(string server)
        {
            Server = server;
            Port = 25;
        }

        public string Server { get; set; }

        public int Port { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public SmtpConnectType ConnectType { get; set; }
    }
}
