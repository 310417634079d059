namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_PromotionRequest
    {
        public int PromotionReasonCode { get; set; }
        public WF_PromotionRequest()
        {
            this.WF_PromotionRequestSignature = new HashSet<WF_PromotionRequestSignature>();
        }

        public bool Closed { get; set; }
        public virtual WF_RequestStatus DepartmentApprovalStatus { get; set; }
        public byte MainType { get; set; }
        public int PromotionRequestCode { get; set; }
        public int TrackCode { get; set; }
        public Nullable<int> CancelRequestNumber { get; set; }
        public int DepartmentApproval { get; set; }
        public virtual Employee Employees { get; set; }
        public virtual WF_RequestStatus HRApprovalStatus { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int CreatedBy { get; set; }
        public Nullable<int> EmployeeCode { get; set; }
        public string Comment { get; set; }
        public string DivisionCode { get; set; }
        public Nullable<System.DateTime> EffectDate { get; set; }
        public virtual WF_Track WF_Track { get; set; }
        public string DepartmentCode { get; set; }
        public virtual ICollection<WF_PromotionRequestSignature> WF_PromotionRequestSignature { get; set; }
        public int HRApproval { get; set; }
        public bool IsFromAppraisal { get; set; }
        public virtual PromotionReasons PromotionReasons { get; set; }
        public string CostCenter { get; set; }
    }
}
