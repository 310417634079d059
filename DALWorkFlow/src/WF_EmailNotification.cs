/*
 * Database-first entity for one e-mail notification row, covering one request type and one
 * addressed user. The codes of the pending requests are held together in the RequestCodes string,
 * their count is in PendingCount, and the copy lists are strings.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_EmailNotification
    {
        public int EmailNotificationCode { get; set; }
        public DateTime NotificationDate { get; set; }
        public int RequestTypeCode { get; set; }
        public string RequestCodes { get; set; }
        public int PendingCount { get; set; }
        public bool PendingForSent { get; set; }
        public Nullable<DateTime> SendEmailDate { get; set; }
        public int SendToUserCode { get; set; }
        public string CcUsers { get; set; }
        public string BccUsers { get; set; }
        public int SendToLevel { get; set; }
        public Nullable<int> PendingOnEmployeeCode { get; set; }
    }
}
