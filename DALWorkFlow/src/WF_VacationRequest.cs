namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_VacationRequest
    {
        public int DepartmentApproval { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; } //#guess?object
        public virtual WF_RequestStatus DisclaimerDepartmentApprovalStatus { get; set; } //#guess?object
        public int DisclaimerTrackCode { get; set; }
        public virtual Employee Employee { get; set; } //#guess?object
        public DateTime? FromDate { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; } //#guess?object
        public DateTime? ToDate { get; set; }
        public int TrackCode { get; set; }
        public long VacationRequestId { get; set; }
        public virtual VacationType VacationType { get; set; } //#guess?object
        public virtual ICollection<WF_VacationRequestSignature> WF_VacationRequestSignature { get; set; } //#guess?collection
        public byte MainType { get; set; }
        public virtual SecurityUser SecurityUser { get; set; } //#guess?object
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public DateTime? AddDate { get; set; }
        public bool Canceled { get; set; }
        public int UnitNumber { get; set; }
        public int EmployeeId { get; set; }
        public string Comment { get; set; } //#guess
        public int DaysCount { get; set; } //#guess
        public int DisclaimerDepartmentApproval { get; set; } //#lit
        public DateTime? DisclaimerSignatureDate { get; set; } //#guess
        public string FileName { get; set; } //#guess
        public string FromDateHijri { get; set; } //#guess
        public int HRApproval { get; set; } //#lit
        public string HRApprovalComment { get; set; } //#guess
        public string ToDateHijri { get; set; } //#guess
        public bool IsBridge { get; set; }
    }
}
