/*
 * Holds a notification code and the code of its notification type.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Notification
    {
        public int NotificationCode { get; set; }
        public int NotificationTypeCode { get; set; }
    }
}
