namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_PromotionRequest
    {
        public bool Closed { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; } //#guess?object
        public byte MainType { get; set; }
        public int PromotionRequestCode { get; set; }
        public int TrackCode { get; set; }
        public int? CancelRequestNumber { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual Employee Employees { get; set; } //#guess?object
        public virtual WF_RequestStatus HRApprovalStatus { get; set; } //#guess?object
        public DateTime CreationDate { get; set; }
        public int? EmployeeCode { get; set; }
        public string Comment { get; set; }
        public string DivisionCode { get; set; }
        public DateTime? EffectDate { get; set; }
        public virtual WF_Track WF_Track { get; set; } //#guess?object
        public string DepartmentCode { get; set; }
        public virtual ICollection<WF_PromotionRequestSignature> WF_PromotionRequestSignature { get; set; } //#guess?collection
        public int HRApproval { get; set; } //#lit
        public bool IsFromAppraisal { get; set; } //#guess
        public virtual PromotionReasons PromotionReasons { get; set; } //#guess?object
        public string CostCenter { get; set; } //#guess
    }
}
