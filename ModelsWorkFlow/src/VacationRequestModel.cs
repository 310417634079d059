/*
 * One vacation request as the request screens show it: the employee, vacation type and track,
 * Gregorian and Hijri dates, day count and balance, approval state from department, HR and
 * signatures, and cancel details.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class VacationRequestModel
    {
        public bool HaveAnyApproval { get; set; }
        public int TrackCode { get; set; }
        public long CancelRequestNumber { get; set; }
        public int DepartmentApproval { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public long? VacationRequestId { get; set; }
        public string AddByName { get; set; }
        public DateTime AddDate { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string HRApprovalName { get; set; }
        public int? MainType { get; set; }
        public string TrackName { get; set; }
        public bool Canceled { get; set; }
        public int? EmployeeId { get; set; }
        public string Comment { get; set; }
        public int DaysCount { get; set; }
        /// <summary>
        /// The Hijri dates are kept as strings beside the nullable DateTime FromDate and ToDate;
        /// the model does not convert between them.
        /// </summary>
        public string FromDateHijri { get; set; }
        public string HRApprovalComment { get; set; }
        public bool IsBridge { get; set; }
        public int? ReplacementEmployeeCode { get; set; }
        public int SignatureApprove { get; set; }
        public string ToDateHijri { get; set; }
        public int UnitNumber { get; set; }
        public string UserPendingName { get; set; }
        public long VacationRequestSignatureId { get; set; }
        public string VacationTypeName { get; set; }
        public int HRApproval { get; set; }
        /// <summary>
        /// Nullable, unlike TrackCode, which always holds a value.
        /// </summary>
        public int? DisclaimerTrackCode { get; set; }
        public string AddDateHijri { get; set; }
        /// <summary>
        /// A double while DaysCount is an int, so the balance can be fractional.
        /// </summary>
        public double CurrentBalance { get; set; }
    }
}
