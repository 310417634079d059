namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_LoanRequest
    {
        public long LoanRequestId { get; set; }
        public byte MainType { get; set; }
        public long? CancelRequestNumber { get; set; }
        public byte DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; } //#guess?object
        public virtual Employee Employee { get; set; } //#guess?object
        public virtual WF_RequestStatus HRApprovalStatus { get; set; } //#guess?object
        public int TrackCode { get; set; }
        public virtual WF_LoanType WF_LoanType { get; set; } //#guess?object
        public bool Closed { get; set; }
        public int? EmployeeId { get; set; }
        public DateTime RecordAddDate { get; set; }
        public DateTime? RequestDate { get; set; }
        public int LoanTypeCode { get; set; }
        public string RequestReason { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public int HRApproval { get; set; } //#lit
        public decimal LoanAmount { get; set; } //#guess
        public string NumberOfInstallments { get; set; } //#guess
        public virtual ICollection<WF_LoanRequestSignature> WF_LoanRequestSignature { get; set; } //#guess?collection
    }
}
