/*
 * One user's notification choice for a track or request type: whether email and mobile
 * notifications are received, with the track and request type names for display.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class UserTrackNotificationModel
    {
        public bool RecieveEmailNotifications { get; set; }
        public int? RequestTypeId { get; set; }
        public int? TrackId { get; set; }
        public int? UserTrackNotificationId { get; set; }
        public string TrackName { get; set; }
        public string RequestTypeName { get; set; }
        public bool RecieveMobileNotifications { get; set; }
        public int UserId { get; set; }
    }
}
