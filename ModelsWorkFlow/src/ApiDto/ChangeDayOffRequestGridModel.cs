/*
 * Holds one row of a change-day-off request grid: the request's ids, dates, track, approval state
 * and display names. Every value-type field is nullable, so a row can leave any of them unset.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ChangeDayOffRequestGridModel
    {
        public byte? DepartmentApproval { get; set; }
        public bool? HaveAnyApproval { get; set; }
        public int? TrackCode { get; set; }
        /// <summary>
        /// CancelRequestNumber is a long? here, while MasterRequestGridModel keeps it as an int?,
        /// so copying between the two needs a cast.
        /// </summary>
        public long? CancelRequestNumber { get; set; }
        public long? ChangeDayoffRequestId { get; set; }
        public long? ChangeDayoffRequestSignatureId { get; set; }
        public bool? Closed { get; set; }
        public int? EmployeeId { get; set; }
        public int? MainType { get; set; }
        public DateTime? RequestDate { get; set; }
        public int? SignatureApprove { get; set; }
        public string Comment { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string TrackName { get; set; }
        public DateTime? RecordAddDate { get; set; }
        public string Notes { get; set; }
        public string AddByName { get; set; }
        /// <summary>
        /// RecordAddBy is a string, whereas RecordLastChangeBy is an int?.
        /// </summary>
        public string RecordAddBy { get; set; }
        public int? RecordLastChangeBy { get; set; }
        public DateTime? RecordChangeDate { get; set; }
        /// <summary>
        /// The Hijri dates are plain strings kept beside the DateTime values, and this class does
        /// nothing to keep them in step.
        /// </summary>
        public string AddDateHijri { get; set; }
        public bool? CantEdit { get; set; }
        public string RequestDateHijri { get; set; }
        public string UserPendingName { get; set; }
    }
}
