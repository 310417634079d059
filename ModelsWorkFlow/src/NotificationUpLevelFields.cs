/*
 * Holds the values of an up-level pending notification, all strings, with PendingOnEmployee and
 * PendingOnEmployeeAr beside the counts and request names.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NotificationUpLevelFields
    {
        public string PendingCount { get; set; }
        public string PendingFromHourCount { get; set; }
        public string RequestName { get; set; }
        public string RequestNameAr { get; set; }
        public string PendingOnEmployee { get; set; }
        public string PendingOnEmployeeAr { get; set; }
    }
}
