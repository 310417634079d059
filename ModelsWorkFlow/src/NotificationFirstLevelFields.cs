/*
 * Holds the values of a first-level pending notification as strings, so the counts and hours must
 * already be formatted when they are set.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NotificationFirstLevelFields
    {
        public string PendingCount { get; set; }
        public string PendingFromHourCount { get; set; }
        public string PendingToHourCount { get; set; }
        public string RequestName { get; set; }
        public string RequestNameAr { get; set; }
    }
}
