/*
 * Search criteria for a user's notifications: a read flag and an optional status.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class NotificationSearch
    {
        public bool IsReaded { get; set; }
        public int? NotificationStatus { get; set; }
        public int UserCode { get; set; }
    }
}
