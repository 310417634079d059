/*
 * Holds one email notification: target user and level, cc and bcc lists as text, request type with
 * its request codes in one string, pending count and flag, and notification and send dates.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmailNotificationModel
    {
        public string BccUsers { get; set; }
        public string CcUsers { get; set; }
        public int EmailNotificationCode { get; set; }
        public DateTime NotificationDate { get; set; }
        public int PendingCount { get; set; }
        public bool PendingForSent { get; set; }
        public string RequestCodes { get; set; }
        public int RequestTypeCode { get; set; }
        public DateTime SendEmailDate { get; set; }
        public int SendToUserCode { get; set; }
        public int? PendingOnEmployeeCode { get; set; }
        public int SendToLevel { get; set; }
    }
}
