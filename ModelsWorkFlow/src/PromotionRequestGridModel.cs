/*
 * A flat row of a promotion request for a grid. Every value type is nullable, so a row can leave
 * any column empty. It repeats many PromotionRequestModel fields under the same names, often with
 * a looser type: TrackCode is int? here but int there. Dates come as DateTime? plus separate Hijri
 * strings.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PromotionRequestGridModel
    {
        /// <summary>
        /// Nullable here, although PromotionRequestModel.PromotionRequestCode is also int?. Null
        /// leaves the row without a code.
        /// </summary>
        public int? PromotionRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string TrackName { get; set; }
        public int? TrackCode { get; set; }
        public string PositionName { get; set; }
        public string LevelName { get; set; }
        public string GeneralTypeName { get; set; }
        public string LocationName { get; set; }
        public string OldSectionCode { get; set; }
        public DateTime? HiringDate { get; set; }
        public string HiringDateHijri { get; set; }
        /// <summary>
        /// Position and section codes are strings, while level and location codes are bytes below.
        /// </summary>
        public string PositionCode { get; set; }
        public int? CreatedBy { get; set; }
        public bool? HaveAnyApproval { get; set; }
        /// <summary>
        /// byte? here, while PromotionRequestModel.MainType is an int.
        /// </summary>
        public byte? MainType { get; set; }
        public bool? CantEdit { get; set; }
        public int? DepartmentApproval { get; set; }
        public int? HRApproval { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public DateTime? EffectDate { get; set; }
        public string EffectDateHijri { get; set; }
        public bool? IsOverloadBudgetTrack { get; set; }
        public string CurrentPositionCode { get; set; }
        public string SectionCode { get; set; }
        /// <summary>
        /// byte? limits the code to 0 to 255, or null.
        /// </summary>
        public byte? LocationCode { get; set; }
        public byte? LevelCode { get; set; }
        public int? GeneralTypeCode { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public int? HRApprovalUserCode { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalDateHijri { get; set; }
        public bool? IsFromAppraisal { get; set; }
        /// <summary>
        /// byte? here, while PromotionRequestModel.PromotionReasonCode is an int.
        /// </summary>
        public byte? PromotionReasonCode { get; set; }
    }
}
