namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_PenaltyRequest
    {
        public int? CancelRequestNumber { get; set; }
        public bool? Closed { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; } //#guess?object
        public int EmployeeCode { get; set; }
        public virtual Employee Employees { get; set; } //#guess?object
        public byte HRApproval { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; } //#guess?object
        public byte MainType { get; set; }
        public virtual PenaltiesList PenaltiesList { get; set; } //#guess?object
        public DateTime PenaltyDate { get; set; }
        public int PenaltyRequestCode { get; set; }
        public int TrackCode { get; set; }
        public virtual ICollection<WF_PenaltyRequestSignature> WF_PenaltyRequestSignature { get; set; } //#guess?collection
        public decimal? DiscountByDay { get; set; }
        public decimal DiscountByDayNextMonth { get; set; }
        public decimal? DiscountByValue { get; set; }
        public bool MovePenaltyToNextMonth { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public DateTime CreationDate { get; set; }
        public int? PenaltyCode { get; set; }
        public string Comment { get; set; }
        public string CreatedBy { get; set; } //#guess
        public string CreationDateHijri { get; set; } //#guess
        public int DiscountByValueNextMonth { get; set; } //#guess
        public string HRApprovalComment { get; set; } //#guess
        public DateTime? HRApprovalDate { get; set; } //#guess
        public string HRApprovalDateHijri { get; set; } //#guess
        public string InvestigationRequired { get; set; } //#guess
        public string PenaltyDateHijri { get; set; } //#guess
        public int? PenaltyRepeat { get; set; }
        public virtual SecurityUser CreatorUser { get; set; } //#guess?object
        public virtual SecurityUser HRApprovalUser { get; set; } //#guess?object
    }
}
