/*
 * Flags a notification as pending to be sent and records the level it targets.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_EmailNotification
    {
        public int EmailNotificationCode { get; set; }
        public bool PendingForSent { get; set; }
        public int SendToLevel { get; set; }
    }
}
