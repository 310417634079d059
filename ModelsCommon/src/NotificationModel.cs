/*
 * An in-app notification with its subject, body, link, type, optional entity code, creator and
 * creation date, read state, recipients and a count.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class NotificationModel
    {
        public string Body { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? EntityCode { get; set; }
        public int NotificationCode { get; set; }
        public int NotificationTypeCode { get; set; }
        /// <summary>
        /// Read state is held both here and on each NotificationUserModel; the two are set
        /// independently.
        /// </summary>
        public bool IsReaded { get; set; }
        public string NotificationUrl { get; set; }
        /// <summary>
        /// Starts as an empty list, so recipients can be added without a null check unless the list
        /// is replaced.
        /// </summary>
        public List<NotificationUserModel> NotificationUsers { get; set; } = new List<NotificationUserModel>();
        public int NotificationsCount { get; set; }
        public string Subject { get; set; }
    }
}
