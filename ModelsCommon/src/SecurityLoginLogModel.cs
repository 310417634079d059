/*
 * One login record: the user code and names, the login time, the IPAddress, a LoginType string and
 * a byte Status.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityLoginLogModel
    {
        public string IPAddress { get; set; }
        public DateTime LoginDate { get; set; }
        public string LoginType { get; set; }
        /// <summary>
        /// Nullable, so a record can be kept with no user code.
        /// </summary>
        public int? SecurityUserCode { get; set; }
        public byte Status { get; set; }
        public string UserName { get; set; }
        public string WinUserName { get; set; }
    }
}
