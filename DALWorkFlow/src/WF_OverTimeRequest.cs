/*
 * Overtime claim for one employee, keyed by a long OverTimeRequestId. It holds the requested span
 * (dates, optional TimeFrom and TimeTo, IsNextDay), the hour and minute counts with their
 * after-factor and final values, and the cost. It also keeps separate department, HR and final
 * approval values, with FinalApprovalTrackCode beside TrackCode. WF_OverTimeRequestSignature and
 * WF_OverTimeRequestFinalSignature both refer back to this class by OverTimeRequestId.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OverTimeRequest
    {
        /// <summary>
        /// HRApproval and DepartmentApproval are ints here, unlike the byte fields on
        /// WF_MasterRequests.
        /// </summary>
        public int HRApproval { get; set; }
        public int FinalApproval { get; set; }
        public int FinalApprovalTrackCode { get; set; }
        public long OverTimeRequestId { get; set; }
        public Nullable<bool> Closed { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; }
        public virtual Employee Employee { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; }
        public int EmployeeId { get; set; }
        public Nullable<System.DateTime> RequestDate { get; set; }
        public byte MainType { get; set; }
        public System.DateTime RecordAddDate { get; set; }
        public string RequestReason { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public Nullable<double> Cost { get; set; }
        /// <summary>
        /// HoursCount and MinutesCount are required doubles, while the after-factor and final
        /// values are nullable, so they may be absent while the raw counts are present.
        /// </summary>
        public double HoursCount { get; set; }
        public Nullable<double> HoursCountAfterFactor { get; set; }
        public double MinutesCount { get; set; }
        public Nullable<double> MinutesCountAfterFactor { get; set; }
        public Nullable<int> OvertimeEffectCode { get; set; }
        public Nullable<int> OvertimeTypeCode { get; set; }
        public Nullable<System.DateTime> RequestDateTo { get; set; }
        /// <summary>
        /// TimeFrom and TimeTo hold only a time of day, so IsNextDay is kept as a separate flag.
        /// </summary>
        public Nullable<System.TimeSpan> TimeFrom { get; set; }
        public Nullable<System.TimeSpan> TimeTo { get; set; }
        public bool UpdatedFromFinal { get; set; }
        public string CostCenter { get; set; }
        public int DependOn { get; set; }
        /// <summary>
        /// PermissionRequestId and CancelRequestNumber are long, the same type as
        /// OverTimeRequestId.
        /// </summary>
        public Nullable<long> PermissionRequestId { get; set; }
        public Nullable<System.DateTime> FinalApprovalDate { get; set; }
        public string FinalApprovalDateHijri { get; set; }
        public Nullable<double> FinalMinutes { get; set; }
        public Nullable<double> FinalMinutesAfterFactor { get; set; }
        public bool IsNextDay { get; set; }
        public Nullable<double> FinalCost { get; set; }
        public int TrackCode { get; set; }
        public string RequestDateHijri { get; set; }
        public string RequestDateToHijri { get; set; }
        public string AddDateHijri { get; set; }
        public Nullable<long> CancelRequestNumber { get; set; }
        /// <summary>
        /// PYear is a short and Period a byte, both nullable.
        /// </summary>
        public Nullable<short> PYear { get; set; }
        public Nullable<byte> Period { get; set; }
        public Nullable<byte> VacationCode { get; set; }
        public int RecordAddBy { get; set; }
    }
}
