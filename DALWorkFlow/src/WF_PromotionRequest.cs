/*
 * Describes a promotion request for one employee. It holds the target placement (division,
 * department, section, location, level and position) beside the Old values it replaces, along with
 * the reason, the effective date and the track it runs through. Department and HR approval appear
 * as int fields and also as WF_RequestStatus navigations, and signatures hang off
 * WF_PromotionRequestSignature. Band amount changes sit in WF_PromotionRequestDetail, which has no
 * navigation from here and is found by PromotionRequestCode.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_PromotionRequest
    {
        public int PromotionReasonCode { get; set; }
        /// <summary>
        /// A new request starts with an empty signature set instead of null, so signatures can be
        /// added before the first save.
        /// </summary>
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
        public string CreationDateHijri { get; set; }
        public string EffectDateHijri { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTime> ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public Nullable<int> HRApprovalUserCode { get; set; }
        public Nullable<System.DateTime> HRApprovalDate { get; set; }
        public string HRApprovalDateHijri { get; set; }
        public string SectionCode { get; set; }
        public Nullable<byte> LocationCode { get; set; }
        public string PositionCode { get; set; }
        public Nullable<byte> LevelCode { get; set; }
        public string CurrentPositionCode { get; set; }
        public string OldSectionCode { get; set; }
        public string OldDepartmentCode { get; set; }
        public string OldDivisionCode { get; set; }
        /// <summary>
        /// OldLocationCode and OldLevelCode are non-nullable bytes while LocationCode and LevelCode
        /// are nullable, so an unset old value reads as 0 rather than null.
        /// </summary>
        public byte OldLocationCode { get; set; }
        public byte OldLevelCode { get; set; }
    }
}
