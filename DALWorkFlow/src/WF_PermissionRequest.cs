/*
 * Holds one permission request: who asked (EmployeeId), the time permission kind, the day with its
 * From and To times, the track it follows, and the department and HR approval values. Its
 * signatures are rows of WF_PermissionRequestSignature, joined by PermissionRequestId.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_PermissionRequest
    {
        public int TimePermissionCode { get; set; }
        public int TimePermissionsKindCode { get; set; }
        public long PermissionRequestId { get; set; }
        public int DepartmentApproval { get; set; }
        /// <summary>
        /// Stays null after a query through WorkFlowEntities unless Employee is included, because
        /// that context turns lazy loading off. EmployeeId is nullable, so a row may also have no
        /// employee at all.
        /// </summary>
        public virtual Employee Employee { get; set; }
        public Nullable<int> EmployeeId { get; set; }
        public System.DateTime AddDate { get; set; }
        public byte MainType { get; set; }
        public Nullable<System.DateTime> PermissionsDate { get; set; }
        public string Reason { get; set; }
        public virtual TimePermissionsKind TimePermissionsKind { get; set; }
        public virtual TimePermissionsType TimePermissionsType { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        /// <summary>
        /// TimeFrom and TimeTo are text, unlike the TimeSpan fields of WF_VacationRequest, so
        /// callers must parse them.
        /// </summary>
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }
        public bool IsNextDay { get; set; }
        public int TrackCode { get; set; }
        public Nullable<int> MissionPlaceCode { get; set; }
        public int HRApproval { get; set; }
        public int AddBy { get; set; }
        public string AddDateHijri { get; set; }
        public string PermissionsDateHijri { get; set; }
        public Nullable<int> LastChangeBy { get; set; }
        public Nullable<System.DateTime> ChangeDate { get; set; }
        public byte Period { get; set; }
        public short PYear { get; set; }
        public Nullable<long> CancelRequestNumber { get; set; }
        public Nullable<bool> Closed { get; set; }
        public string AttachementFilePath { get; set; }
        public Nullable<int> TotalMinutes { get; set; }
    }
}
