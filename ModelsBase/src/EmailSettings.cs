namespace Models.Base
{
    /// <summary>
    /// The SMTP account mail is sent through: host, port, TLS, sign-in and the sender shown.
    /// </summary>
    public class EmailSettings
    {
        public string HostName { get; set; }

        public int PortNumber { get; set; }

        public bool EnableSsl { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string FromAddress { get; set; }

        public string DisplayName { get; set; }
    }
}
