/*
 * Holds an employee's request for compensation for a day of rest: the allowance type, a factor
 * with its type code, the reason, cost center, period and year. It has a track code and a separate
 * final approval track code, along with department, final and HR approval codes. It also keeps a
 * request status, a closing flag and a cancellation number.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CompensationRequestForADayOfRest
    {
        public long CompensationRequestForADayOfRestId { get; set; }
        public int DepartmentApproval { get; set; }
        public int FinalApproval { get; set; }
        public virtual Employee Employees { get; set; }
        public Nullable<int> EmployeeCode { get; set; }
        public byte MainType { get; set; }
        public System.DateTime RecordAddDate { get; set; }
        public Nullable<System.DateTime> RequestDate { get; set; }
        public string RequestReason { get; set; }
        public virtual WF_CompensationAllowanceTypes WF_CompensationAllowanceTypes { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public int AllowanceType { get; set; }
        public double Factor { get; set; }
        public int FactorTypeCode { get; set; }
        /// <summary>
        /// Kept apart from TrackCode, so the final approval can follow a different track from the
        /// department approval.
        /// </summary>
        public int FinalApprovalTrackCode { get; set; }
        public int TrackCode { get; set; }
        public int RecordAddBy { get; set; }
        public string RequestDateHijri { get; set; }
        public string AddDateHijri { get; set; }
        public int HRApproval { get; set; }
        public string CostCenter { get; set; }
        public byte DependOn { get; set; }
        public byte RequesStatus { get; set; }
        public byte Period { get; set; }
        /// <summary>
        /// The year is a short and the period a byte, so each value must fit those ranges.
        /// </summary>
        public short PYear { get; set; }
        public Nullable<long> CancelRequestNumber { get; set; }
        public Nullable<bool> Closed { get; set; }
    }
}
