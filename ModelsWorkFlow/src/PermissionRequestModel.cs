/*
 * Describes one permission request. It holds its time window, employee, track, approval states,
 * audit fields and the list of its signatures. TimeFrom and TimeTo are TimeSpans, and two
 * read-only properties format them as hours and minutes for display. The class implements
 * IAuditModel. The signatures in PermissionRequestSignatures refer back to a request through their
 * PermissionRequestId.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    /// <summary>
    /// A permission request of an employee: the time it runs from and to, IsNextDay when it ends on the next day.
    /// </summary>
    public class PermissionRequestModel : IAuditModel
    {
        /// <summary>
        /// A time of day held as a TimeSpan. TimeTo is read together with IsNextDay to place the
        /// end on the following day.
        /// </summary>
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public bool IsNextDay { get; set; }
        /// <summary>
        /// Nullable long here, while PermissionRequestSignatureModel.PermissionRequestId is a
        /// non-nullable long.
        /// </summary>
        public long? PermissionRequestId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeCodes { get; set; }
        public int TimePermissionCode { get; set; }
        public string TimePermissionName { get; set; }
        public int TimePermissionsKindCode { get; set; }
        public DateTime PermissionsDate { get; set; }
        public string PermissionsDateHijri { get; set; }
        public string Reason { get; set; }
        public int TrackCode { get; set; }
        public string TrackName { get; set; }
        public byte MainType { get; set; }
        /// <summary>
        /// An int approval state. RequestApprovalState names its values 0 pending, 1 accepted and 2
        /// refused, and HRApproval uses the same scale.
        /// </summary>
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public int HRApproval { get; set; }
        public int AddBy { get; set; }
        public DateTime AddDate { get; set; }
        public string AddDateHijri { get; set; }
        public int? LastChangeBy { get; set; }
        public DateTime? ChangeDate { get; set; }
        public byte Period { get; set; }
        public short PYear { get; set; }
        public long? CancelRequestNumber { get; set; }
        public bool Closed { get; set; }
        public string AttachementFilePath { get; set; }
        /// <summary>
        /// Not derived from TimeFrom and TimeTo here. It is stored separately and may be null.
        /// </summary>
        public int? TotalMinutes { get; set; }
        public int? MissionPlaceCode { get; set; }
        public long PermissionRequestSignatureId { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool CantEdit { get; set; }
        /// <summary>
        /// The custom format hh\:mm gives two-digit hours and minutes, so 8:05 becomes "08:05". The
        /// colon is escaped because TimeSpan custom formats reject an unescaped colon. Whole days
        /// are dropped, so 1.02:30 becomes "02:30".
        /// </summary>
        public string TimeFromFormatted => TimeFrom.ToString(@"hh\:mm");
        public string TimeToFormatted => TimeTo.ToString(@"hh\:mm");
        /// <summary>
        /// Null until assigned. Each entry is a PermissionRequestSignatureModel for one step.
        /// </summary>
        public List<PermissionRequestSignatureModel> PermissionRequestSignatures { get; set; }
    }
}
