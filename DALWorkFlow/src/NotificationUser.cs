/*
 * Links a notification user row to a notification, both by NotificationCode and through a
 * reference.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class NotificationUser
    {
        public int NotificationUserCode { get; set; }
        public int NotificationCode { get; set; }
        public virtual Notification Notification { get; set; }
    }
}
