namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class NotificationUser
    {
        public virtual Notification Notification { get; set; }
    }
}
