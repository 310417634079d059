using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PromotionRequestModel : IAuditModel
    {
        public int TrackCode { get; set; }
        public int MainType { get; set; }
        public int? PromotionRequestCode { get; set; }
        public int PromotionRequestSignatureCode { get; set; }
        public int SignatureApprove { get; set; }
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string HRApprovalName { get; set; }
        public string SignatureComment { get; set; }
        public DateTime CreationDate { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime EffectDate { get; set; }
        public string PromotionName { get; set; }
        public int CreatedBy { get; set; }
        public string PositionName { get; set; }
        public DateTime? HiringDate { get; set; }
        public string HiringDateHijri { get; set; }
        public List<PromotionRequestSignatureModel> PromotionRequestSignatures { get; set; }
    }
}
