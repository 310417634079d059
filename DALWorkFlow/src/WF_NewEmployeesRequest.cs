namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_NewEmployeesRequest
    {
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; } //#guess?object
        public virtual WF_RequestStatus HRApprovalStatus { get; set; } //#guess?object
        public byte MainType { get; set; }
        public int NewEmployeesRequestCode { get; set; }
        public virtual Position Positions { get; set; } //#guess?object
        public int TrackCode { get; set; }
        public virtual ICollection<WF_NewEmployeesRequestSignature> WF_NewEmployeesRequestSignature { get; set; } //#guess?collection
        public int? CancelRequestNumber { get; set; }
        public int CreatedBy { get; set; }
        public byte DepartmentApproval { get; set; }
        public virtual ICollection<WF_StaffReplacement> WF_StaffReplacement { get; set; }
        public bool Canceled { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? RequestDate { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public int AdditionalStaffCount { get; set; } //#guess
        public int HRApproval { get; set; } //#lit
        public int ReplacementCount { get; set; } //#guess
        public int RequiredNumber { get; set; } //#guess
        public string SectionCode { get; set; }
        public virtual SecurityUser CreatorUser { get; set; } //#guess?object
    }
}
