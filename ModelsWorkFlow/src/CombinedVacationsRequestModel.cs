/*
 * Holds a combined vacation request as a whole: a header with the employee, Gregorian and Hijri
 * dates, track and approval state, the CombinedVacationsRequestDetailModel lines that each carry
 * their own vacation type and span, attached files and the employee's vacation balances. It
 * implements IAuditModel. All members are plain auto-properties, so nothing here keeps the
 * header's dates, DaysCount or SumDaysCount in step with the detail lines.
 */
using System;
using Models.Base;
using Models.Common;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CombinedVacationsRequestModel : IAuditModel
    {
        public int EmployeeId { get; set; }
        /// <summary>
        /// No initializer: the list stays null until a caller sets it, so check it before adding
        /// lines.
        /// </summary>
        public List<CombinedVacationsRequestDetailModel> CombinedVacationsRequestDetails { get; set; }
        public long UnitNumber { get; set; }
        public DateTime AddDate { get; set; }
        public long? VacationRequestId { get; set; }
        public int DaysCount { get; set; }
        public DateTime? FromDate { get; set; }
        public List<RequestsFileModel> RequestsFiles { get; set; }
        public string AddDateHijri { get; set; }
        public int TrackCode { get; set; }
        public string FileName { get; set; }
        public DateTime? ToDate { get; set; }
        public bool IsHaveDisclaimer { get; set; }
        public string FromDateHijri { get; set; }
        public string ToDateHijri { get; set; }
        /// <summary>
        /// An int here, while each detail line holds its vacation type as a byte.
        /// </summary>
        public int VacationTypeId { get; set; }
        public bool DisplayFromSig { get; set; }
        public int? ReplacementEmployeeCode { get; set; }
        public byte DepartmentApproval { get; set; }
        public long? CancelRequestNumber { get; set; }
        public byte? Period { get; set; }
        public int? PYear { get; set; }
        public int? EffectDaysCount { get; set; }
        public byte MainType { get; set; }
        public string TrackName { get; set; }
        public bool ShowVacationTime { get; set; }
        public int? DisclaimerTrackCode { get; set; }
        public int AddBy { get; set; }
        public int HRApproval { get; set; }
        public bool HaveAnyApproval { get; set; }
        public string VacationTypeName { get; set; }
        public string VacationTypeNameAr { get; set; }
        public string EmployeeCodes { get; set; }
        public int? MissionPlaceCode { get; set; }
        public byte? DisclaimerDepartmentApproval { get; set; }
        public bool Canceled { get; set; }
        public string MissionPlace { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public bool CantEdit { get; set; }
        public List<VacationsBalancesModel> EmpVacationBalances { get; set; }
        /// <summary>
        /// Two parallel name lists, one per language; nothing keeps their lengths equal.
        /// </summary>
        public List<string> VacationTypeNameList { get; set; }
        public List<string> VacationTypeNameArList { get; set; }
        /// <summary>
        /// Nullable, so a request may carry no time range.
        /// </summary>
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        /// <summary>
        /// Nullable total, separate from the non-nullable DaysCount above.
        /// </summary>
        public int? SumDaysCount { get; set; }
        public string RepacementName { get; set; }
        public DateTime? DisclaimerSignatureDate { get; set; }
        public bool TrackIsOrdered { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public long VacationRequestSignatureId { get; set; }
        public string EmployeeName { get; set; }
        public bool AirTicketRequired { get; set; }
    }
}
