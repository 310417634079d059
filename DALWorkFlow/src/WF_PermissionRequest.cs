namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_PermissionRequest
    {
        public long PermissionRequestId { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual Employee Employee { get; set; } //#guess?object
        public int? EmployeeId { get; set; }
        public DateTime AddDate { get; set; }
        public byte MainType { get; set; }
        public DateTime? PermissionsDate { get; set; }
        public string Reason { get; set; }
        public virtual TimePermissionsKind TimePermissionsKind { get; set; } //#guess?object
        public virtual TimePermissionsType TimePermissionsType { get; set; } //#guess?object
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public string TimeFrom { get; set; } //#guess
        public string TimeTo { get; set; } //#guess
    }
}
