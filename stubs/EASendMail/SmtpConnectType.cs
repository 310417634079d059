// Part of the EASendMail stand-in: how the connection to the SMTP server is secured.
namespace EASendMail
{
    public enum SmtpConnectType
    {
        ConnectNormal,
        ConnectSSLAuto
    }
}
