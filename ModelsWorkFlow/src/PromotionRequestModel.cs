/*
 * Describes one promotion request. It holds the employee, the target position, section,
 * department, division, level and location, with the old values beside them. It also holds the
 * track and approval state, audit fields, its signatures, and its salary band details. It
 * implements IAuditModel. The nested PromotionRequestMainTypes enum names the values of MainType.
 */
using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PromotionRequestModel : IAuditModel
    {
        public int TrackCode { get; set; }
        /// <summary>
        /// Declared as int, while PromotionRequestMainTypes is byte-based, so values must be cast.
        /// For example, (int)PromotionRequestMainTypes.Cancelled is 1.
        /// </summary>
        public int MainType { get; set; }
        public int? PromotionRequestCode { get; set; }
        public int PromotionRequestSignatureCode { get; set; }
        public int SignatureApprove { get; set; }
        /// <summary>
        /// An int approval state. RequestApprovalState names 0 pending, 1 accepted and 2 refused,
        /// and HRApproval below uses the same scale.
        /// </summary>
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string EmployeeName { get; set; }
        public string HRApprovalName { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue. CreationDateHijri is held
        /// separately.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime EffectDate { get; set; }
        public string PromotionName { get; set; }
        public int CreatedBy { get; set; }
        public string PositionName { get; set; }
        public DateTime? HiringDate { get; set; }
        public string HiringDateHijri { get; set; }
        /// <summary>
        /// Null until assigned. Each entry is one PromotionRequestSignatureModel step.
        /// </summary>
        public List<PromotionRequestSignatureModel> PromotionRequestSignatures { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public string CreationDateHijri { get; set; }
        public string EffectDateHijri { get; set; }
        public string LevelName { get; set; }
        public string LocationName { get; set; }
        public string TrackName { get; set; }
        public bool HaveAnyApproval { get; set; }
        public bool CantEdit { get; set; }
        public bool IsOverloadBudgetTrack { get; set; }
        public bool Closed { get; set; }
        /// <summary>
        /// Nullable, so null is distinct from 0.
        /// </summary>
        public int? CancelRequestNumber { get; set; }
        public int HRApproval { get; set; }
        public int? HRApprovalUserCode { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalDateHijri { get; set; }
        public bool IsFromAppraisal { get; set; }
        public int PromotionReasonCode { get; set; }
        public string CostCenter { get; set; }
        public string FileName { get; set; }
        public string SectionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string DivisionCode { get; set; }
        /// <summary>
        /// Nullable, unlike OldLocationCode and OldLevelCode, which read 0 when unset.
        /// </summary>
        public byte? LocationCode { get; set; }
        public string PositionCode { get; set; }
        public byte? LevelCode { get; set; }
        public string CurrentPositionCode { get; set; }
        public string OldSectionCode { get; set; }
        public string OldDepartmentCode { get; set; }
        public string OldDivisionCode { get; set; }
        public byte OldLocationCode { get; set; }
        public byte OldLevelCode { get; set; }
        /// <summary>
        /// Each entry is one salary band with its OldAmount and NewAmount. The list is null until
        /// assigned.
        /// </summary>
        public List<PromotionRequestDetailModel> LstPromotionRequestDetail { get; set; }

        /// <summary>
        /// MainType of a promotion request: a request of its own, or the cancellation of another.
        /// </summary>
        public enum PromotionRequestMainTypes : byte
        {
            /// <summary>
            /// 0 is also default(PromotionRequestMainTypes), so an unset value reads as Normal.
            /// </summary>
            Normal = 0,
            Cancelled = 1
        }
    }
}
