/*
 * A vacation request for one employee. It holds the vacation type, FromDate to ToDate with
 * optional times, DaysCount and EffectDaysCount, and the track it follows. A second disclaimer
 * track has its own approval, status and signature date. The request also records whether a salary
 * advance or air ticket is wanted, a replacement employee and a mission place. Signatures live in
 * WF_VacationRequestSignature, joined by VacationRequestId.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_VacationRequest
    {
        public byte VacationTypeId { get; set; }
        /// <summary>
        /// Starts the signature set empty, so a new request can collect signatures before it is
        /// saved.
        /// </summary>
        public WF_VacationRequest()
        {
            this.WF_VacationRequestSignature = new HashSet<WF_VacationRequestSignature>();
        }

        public int DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; }
        public virtual WF_RequestStatus DisclaimerDepartmentApprovalStatus { get; set; }
        public int DisclaimerTrackCode { get; set; }
        public virtual Employee Employee { get; set; }
        public Nullable<System.DateTime> FromDate { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; }
        public Nullable<System.DateTime> ToDate { get; set; }
        /// <summary>
        /// TimeFrom and TimeTo are TimeSpan values here, while WF_PermissionRequest keeps its times
        /// as text, so code moving times between the two must convert them.
        /// </summary>
        public Nullable<System.TimeSpan> TimeFrom { get; set; }
        public Nullable<System.TimeSpan> TimeTo { get; set; }
        public int TrackCode { get; set; }
        public long VacationRequestId { get; set; }
        public virtual VacationType VacationType { get; set; }
        public virtual ICollection<WF_VacationRequestSignature> WF_VacationRequestSignature { get; set; }
        public byte MainType { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public System.DateTime AddDate { get; set; }
        public bool Canceled { get; set; }
        public int UnitNumber { get; set; }
        /// <summary>
        /// EmployeeId is a non-nullable int here, unlike the nullable EmployeeId on
        /// WF_PermissionRequest.
        /// </summary>
        public int EmployeeId { get; set; }
        public string Comment { get; set; }
        public int DaysCount { get; set; }
        public int DisclaimerDepartmentApproval { get; set; }
        public Nullable<System.DateTime> DisclaimerSignatureDate { get; set; }
        public string FileName { get; set; }
        public string FromDateHijri { get; set; }
        public int HRApproval { get; set; }
        public string HRApprovalComment { get; set; }
        public string ToDateHijri { get; set; }
        public bool IsBridge { get; set; }
        public int AddBy { get; set; }
        public string AddDateHijri { get; set; }
        public int? ReplacementEmployeeCode { get; set; }
        public bool IsHaveDisclaimer { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public bool AirTicketRequired { get; set; }
        public int? MissionPlaceCode { get; set; }
        public byte? Period { get; set; }
        public int? PYear { get; set; }
        public int? EffectDaysCount { get; set; }
        public long? CancelRequestNumber { get; set; }
    }
}
