/*
 * A calendar event with title, description, date range, an all-day flag, e-mail and BCC options,
 * the employees invited, and audit data. Hijri copies of the creation and modification dates are
 * kept as strings.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class EventModel : IAuditModel
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public string CreatorName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// End and Start sit beside EndWithTime and StartWithTime; they are independent properties
        /// and are not derived from each other.
        /// </summary>
        public DateTime End { get; set; }
        public DateTime EndWithTime { get; set; }
        public int? EventCode { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new event can be iterated or added to without a null check
        /// unless the list is replaced.
        /// </summary>
        public List<EventEmployeeModel> EventEmployees { get; set; } = new List<EventEmployeeModel>();
        public bool IsAllDay { get; set; }
        public DateTime ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public bool SendBCC { get; set; }
        public bool SendEmail { get; set; }
        public DateTime Start { get; set; }
        public DateTime StartWithTime { get; set; }
        public string Title { get; set; }
    }
}
