/*
 * Holds one appraisal level with its names, symbol, colour and percentage bounds, plus audit
 * fields and its curved levels. Data-annotation attributes drive validation, and every label and
 * error message is looked up in the CurvelevelRes resources. No Table attribute is applied to this
 * class.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using Models.Appraisal.Resources;
using Models.Base;

namespace Models.Appraisal
{

    public class AppraisallevelModel : IAuditModel
    {

        public System.Nullable<int> AppraisallevelCode { get; set; }
        /// <summary>
        /// Required, and limited to 150 characters; a missing value and an over-long value each get
        /// their own resource message.
        /// </summary>
        [Display(ResourceType = typeof(CurvelevelRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(CurvelevelRes),
            ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(CurvelevelRes),
            ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
        public string Arabic_Name { get; set; }
        /// <summary>
        /// Validated the same way as Arabic_Name: required and capped at 150 characters.
        /// </summary>
        [Display(ResourceType = typeof(CurvelevelRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(CurvelevelRes),
            ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(CurvelevelRes),
            ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }
        /// <summary>
        /// Required, with no length limit.
        /// </summary>
        [Display(ResourceType = typeof(CurvelevelRes), Name = "SymbolLabel")]
        [Required(ErrorMessageResourceType = typeof(CurvelevelRes),
            ErrorMessageResourceName = "SymbolLabel")]
        public string Symbol { get; set; }
        /// <summary>
        /// Required, with no length limit.
        /// </summary>
        [Display(ResourceType = typeof(CurvelevelRes), Name = "ColorLabel")]
        [Required(ErrorMessageResourceType = typeof(CurvelevelRes),
            ErrorMessageResourceName = "ColorRequired")]
        public string Color { get; set; }
        /// <summary>
        /// A double can never be null, so Required never rejects it and the range does the real
        /// bounding. An unset value stays 0, which this 0–100 range accepts.
        /// </summary>
        [Display(ResourceType = typeof(CurvelevelRes), Name = "MinValuePercentageLabel")]
        [Required(ErrorMessageResourceType = typeof(CurvelevelRes),
            ErrorMessageResourceName = "MinValuePercentageRequired")]
        [Range(0, 100, ErrorMessageResourceType = typeof(CurvelevelRes),
                        ErrorMessageResourceName = "MsgPercentageRangeValidation")]
        public double MinValuePercentage { get; set; }
        /// <summary>
        /// Unlike the minimum, this range starts at 1. An unset value stays 0 and fails, while 100
        /// passes.
        /// </summary>
        [Display(ResourceType = typeof(CurvelevelRes), Name = "MaxValuePercentageLabel")]
        [Required(ErrorMessageResourceType = typeof(CurvelevelRes),
            ErrorMessageResourceName = "MaxValuePercentageRequired")]
        [Range(1, 100, ErrorMessageResourceType = typeof(CurvelevelRes),
                        ErrorMessageResourceName = "MsgPercentageRangeValidation")]
        public double MaxValuePercentage { get; set; }
        /// <summary>
        /// Bounded from 1 to 100, like MaxValuePercentage, so an unset 0 fails validation.
        /// </summary>
        [Display(ResourceType = typeof(CurvelevelRes), Name = "MaxEmployeePercentageLabel")]
        [Required(ErrorMessageResourceType = typeof(CurvelevelRes),
            ErrorMessageResourceName = "MaxEmployeePercentageRequired")]
        [Range(1, 100, ErrorMessageResourceType = typeof(CurvelevelRes),
                        ErrorMessageResourceName = "MsgPercentageRangeValidation")]
        public double MaxEmployeePercentage { get; set; }
        /// <summary>
        /// Optional: it has only a display label, so null or any number passes validation.
        /// </summary>
        [Display(ResourceType = typeof(CurvelevelRes), Name = "IncentivePercentageForSalaryLabel")]
        public double? IncentivePercentageForSalary { get; set; }
        /// <summary>
        /// Optional, with no range check, in the same way as IncentivePercentageForSalary.
        /// </summary>
        [Display(ResourceType = typeof(CurvelevelRes), Name = "AnnualBonusPercentageLable")]
        public double? AnnualBonusPercentage { get; set; }
        /// <summary>
        /// The creator and creation time are required values, whereas the modifier fields below are
        /// nullable and stay null on a record that has never been modified.
        /// </summary>
        public int CreatedBy { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public System.DateTime? ModificationDate { get; set; }

        /// <summary>
        /// Marked virtual, so derived types can override the collection; nothing here initialises
        /// it, so it is null until it is assigned.
        /// </summary>
        public virtual ICollection<CurvedlevelModel> Curvedlevels { get; set; }
        public int AppraisallevelId { get; set; }
        /// <summary>
        /// Plain flags with no validation, set by whatever code fills the model.
        /// </summary>
        public bool CanUpdate { get; set; }
        public bool HandleDifferenceRound { get; set; }
    }

}
