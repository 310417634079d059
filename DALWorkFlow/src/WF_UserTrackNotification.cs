/*
 * A user's notification choice, with separate e-mail and mobile flags, scoped by a nullable
 * RequestTypeId and a nullable TrackId.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_UserTrackNotification
    {
        public int UserId { get; set; }
        public int UserTrackNotificationId { get; set; }
        public Nullable<int> RequestTypeId { get; set; }
        public bool RecieveEmailNotifications { get; set; }
        public Nullable<int> TrackId { get; set; }
        public bool RecieveMobileNotifications { get; set; }
    }
}
