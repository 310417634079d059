/*
 * Login log entry with a date, a login type, a byte status, an IP address and Windows and
 * application user names. SecurityUserCode is nullable, so an entry can exist without a linked
 * SecurityUser.
 */
namespace DAL.Common
{
    using System;
    
    public partial class SecurityLoginLog
    {
        public int SecurityLoginLogCode { get; set; }
        public Nullable<int> SecurityUserCode { get; set; }
        public Nullable<System.DateTime> LoginDate { get; set; }
        public string LoginType { get; set; }
        public Nullable<byte> Status { get; set; }
        public string IPAddress { get; set; }
        public string UserName { get; set; }
        public string WinUserName { get; set; }
    
        public virtual SecurityUser SecurityUser { get; set; }
    }
}
