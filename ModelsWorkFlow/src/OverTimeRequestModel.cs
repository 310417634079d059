/*
 * Holds one overtime request with its track, dates, time window, hour and minute counts, cost and
 * approval state, plus its signatures and per-day details. Both lists start empty rather than
 * null. It implements Models.Base.IAuditModel.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestModel : Models.Base.IAuditModel
    {
        public int? FinalApprovalTrackCode { get; set; }
        public long? OverTimeRequestId { get; set; }
        public int OverTimeRequestSignatureId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime? RequestDate { get; set; }
        public int TrackCode { get; set; }
        public bool TrackIsOrdered { get; set; }
        public byte DepartmentApproval { get; set; }
        public int RecordAddBy { get; set; }
        public string FileName { get; set; }
        public string CostCenterName { get; set; }
        public List<OverTimeRequestSignatureModel> OvertimeRequestSignatures { get; set; } = new List<OverTimeRequestSignatureModel>();
        public List<OverTimeRequestDetailsModel> OverTimeRequestDetails { get; set; } = new List<OverTimeRequestDetailsModel>();
        public double? Cost { get; set; }
        public double HoursCount { get; set; }
        /// <summary>
        /// TotalHours is read-only and returns HoursCount as it stands, so setting HoursCount to
        /// 2.5 makes TotalHours read 2.5.
        /// </summary>
        public double TotalHours => HoursCount;
        public double HoursCountAfterFactor { get; set; }
        public double MinutesCount { get; set; }
        public double? MinutesCountAfterFactor { get; set; }
        /// <summary>
        /// OvertimeEffectCode is a plain int, so an unset value reads 0, which OvertimeEffect names
        /// Money; 1 is Balance.
        /// </summary>
        public int OvertimeEffectCode { get; set; }
        public int OvertimeTypeCode { get; set; }
        /// <summary>
        /// TimeFrom and TimeTo are non-nullable TimeSpan values that read 00:00 when unset.
        /// </summary>
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public bool UpdatedFromFinal { get; set; }
        public string CostCenter { get; set; }
        public int DependOn { get; set; }
        public DateTime? RequestDateTo { get; set; }
        public long? PermissionRequestId { get; set; }
        public int FinalApproval { get; set; }
        public bool IsNextDay { get; set; }
        public string RequestDateHijri { get; set; }
        public string RequestDateToHijri { get; set; }
        public byte MainType { get; set; }
        public int HRApproval { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string AddDateHijri { get; set; }
        public string SectionCode { get; set; }
        public string TrackName { get; set; }
        /// <summary>
        /// Factor is nullable while SalaryForHour is not, and nothing in this class multiplies them
        /// or fills HoursCountAfterFactor.
        /// </summary>
        public double? Factor { get; set; }
        public double SalaryForHour { get; set; }
        public string OverTimeTypeName { get; set; }
        public bool? HaveAnyApproval { get; set; }
        public bool CantEdit { get; set; }
        public bool? Closed { get; set; }
        public long? CancelRequestNumber { get; set; }
        public string EmployeeCodes { get; set; }
        /// <summary>
        /// PYear and Period are a nullable short and byte, so an unset year or period stays null
        /// rather than 0.
        /// </summary>
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public byte RequesStatus { get; set; }
        public DateTime? VacationDate { get; set; }
        public byte? VacationCode { get; set; }
    }
}
