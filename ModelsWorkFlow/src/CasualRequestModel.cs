/*
 * Carries one casual request with its track name, approval names, event dates and location,
 * attendee count and section rows.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CasualRequestModel
    {
        public bool HaveAnyApproval { get; set; }
        public bool TrackCanceledExist { get; set; }
        public int CasualRequestCode { get; set; }
        public bool Closed { get; set; }
        public int DepartmentApproval { get; set; }
        public string Comment { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string HRApprovalName { get; set; }
        /// <summary>
        /// MainType is a plain int; CasualRequestMainType gives 0 for Normal and 1 for
        /// Cancellation, but nothing here limits it to those values.
        /// </summary>
        public int MainType { get; set; }
        public string TrackName { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? EventDateFrom { get; set; }
        public string UserPendingName { get; set; }
        public int AttendeesCount { get; set; }
        public int CreatedBy { get; set; }
        public DateTime? EventDateTo { get; set; }
        /// <summary>
        /// The section list has no initializer, so it is null until assigned.
        /// </summary>
        public List<CasualRequestSectionModel> CasualRequestSections { get; set; }
        public string EventLocation { get; set; }
    }
}
