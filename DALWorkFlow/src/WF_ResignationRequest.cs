namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_ResignationRequest
    {
        public bool Closed { get; set; }
        public DateTime? DisclaimerDate { get; set; }
        public virtual WF_RequestStatus DisclaimerDepartmentApprovalStatus { get; set; } //#guess?object
        public int DisclaimerTrackCode { get; set; }
        public virtual Employee Employees { get; set; } //#guess?object
        public byte MainType { get; set; }
        public int ResignationRequestCode { get; set; }
        public int? CancelRequestNumber { get; set; }
        public string Comment { get; set; }
        public byte DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; } //#guess?object
        public short DisclaimerDepartmentApproval { get; set; }
        public int EmployeeCode { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; } //#guess?object
        public int TrackCode { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? ResignationDate { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public int HRApproval { get; set; } //#lit
        public DateTime? PostingDate { get; set; } //#guess
        public virtual ResignationReasons ResignationReasons { get; set; } //#guess?object
        public virtual ICollection<WF_ResignationRequestSignature> WF_ResignationRequestSignature { get; set; }
    }
}
