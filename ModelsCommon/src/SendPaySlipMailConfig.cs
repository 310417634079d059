/*
 * Mail server settings used to send pay slips: host, port, account, display name, an SSL flag and
 * CanWorkBy465.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SendPaySlipMailConfig
    {
        public bool CanWorkBy465 { get; set; }
        public string DisplayName { get; set; }
        public string HostName { get; set; }
        public bool IsEnableSSL { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Held as a string, so callers must parse it before using it as a number.
        /// </summary>
        public string Port { get; set; }
        public string UserName { get; set; }
    }
}
