/*
 * Holds one appraisal category for the Appraisal.AppraisalCategory table, with labels and error
 * text read from AppraisalCategoryRes resources. Attributes check the names, the grade and the two
 * minimum percentages field by field. Validate adds one cross-field rule that ties IsCalculated to
 * CalculationMethodCode. The constructor starts AppraisalCategoryTypes as an empty list, so child
 * types can be added at once. The audit fields, CalculationMethodName and the count and target
 * fields carry no validation.
 */
#region #USING

using System;
using System.Collections.Generic;
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

#endregion

namespace Models.Appraisal
{
    [Table("AppraisalCategory", Schema = "Appraisal")]
    [PrimaryKey("AppraisalCategoryCode")]
    public class AppraisalCategoryModel : IAuditModel, IValidatableObject
    {
        /// <summary>
        /// Starting with an empty list lets callers add category types without a null check, though
        /// the setter can still replace it.
        /// </summary>
        public AppraisalCategoryModel()
        {
            this.AppraisalCategoryTypes = new List<AppraisalCategoryTypeModel>();
        }

        #region Properties

        /// <summary>
        /// Nullable, so a new category can exist before a code is assigned; no attribute checks it.
        /// </summary>
        public int? AppraisalCategoryCode { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only text by default, and MaxLength allows
        /// up to 150 characters, so 151 fails.
        /// </summary>
        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.AppraisalCategoryRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(Resources.AppraisalCategoryRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.AppraisalCategoryRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(150, ErrorMessageResourceType = typeof(Resources.AppraisalCategoryRes), ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }

        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes), Name = "IsCalculatedLabel")]
        public bool IsCalculated { get; set; }

        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes), Name = "CalculationMethodLabel")]
        public Int16? CalculationMethodCode { get; set; }

        /// <summary>
        /// Required catches null, and Range then needs at least 1, so 0 or -5 fails and 1 passes;
        /// Range alone would let null through.
        /// </summary>
        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes), Name = "AppraisalGradeLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.AppraisalCategoryRes), ErrorMessageResourceName = "AppraisalGradeRequired")]
        [Range(1, Int32.MaxValue, ErrorMessageResourceType = typeof(Resources.AppraisalCategoryRes), ErrorMessageResourceName = "AppraisalGradeRange")]
        public int? AppraisalGrade { get; set; }

        /// <summary>
        /// Range includes both ends: 0 and 100 pass, while 100.5 or -0.1 fail. Null is rejected by
        /// Required, not by Range.
        /// </summary>
        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes),
  Name = "MinPerformanceIndicatorElementsLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.AppraisalCategoryRes),
          ErrorMessageResourceName = "MinPerformanceIndicatorElementsRequired")]
        [Range(0, 100, ErrorMessageResourceType = typeof(Resources.AppraisalCategoryRes),
            ErrorMessageResourceName = "MinPerformanceIndicatorElementsRange")]
        public double? MinPerformanceIndicatorElements { get; set; }

        /// <summary>
        /// Follows the same inclusive 0 to 100 rule and the same null handling as
        /// MinPerformanceIndicatorElements.
        /// </summary>
        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes),
           Name = "MinCompetencyElementsLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.AppraisalCategoryRes),
          ErrorMessageResourceName = "MinCompetencyElementsRequired")]
        [Range(0, 100, ErrorMessageResourceType = typeof(Resources.AppraisalCategoryRes),
            ErrorMessageResourceName = "MinCompetencyElementsRange")]
        public double? MinCompetencyElements { get; set; }

      



        #region Audit

        /// <summary>
        /// No attribute limits it; as a byte it holds 0 to 255.
        /// </summary>
        public byte CategoryNature { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }

        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }

        #endregion


        public string CalculationMethodName { get; set; }


        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes),
    Name = "ForManagersLabel")]
        public bool ForManagers { get; set; }





        /// <summary>
        /// Optional, with only a display label, so null means no count was given.
        /// </summary>
        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes),
     Name = "MinElementsCountLabel")]
        public int? MinElementsCount { get; set; }

        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes),
    Name = "MaxElementsCountLabel")]
        public int? MaxElementsCount { get; set; }


        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes),
 Name = "MaxTargetValueElementLabel")]
        public double? MaxTargetValueElement { get; set; }

        [Display(ResourceType = typeof(Resources.AppraisalCategoryRes),
Name = "MinTargetValueElementLabel")]
        public double? MinTargetValueElement { get; set; }
        #endregion

        #region Non Mapped

        public List<AppraisalCategoryTypeModel> AppraisalCategoryTypes { get; set; }

        #endregion

        #region Validate
        /// <summary>
        /// Yields at most one error. The standard Validator runs this method only after every
        /// attribute check passes, so a missing name hides this error until it is fixed. Example:
        /// IsCalculated true with CalculationMethodCode null gives 0 through GetValueOrDefault and
        /// yields the error. A code of 2 passes, and IsCalculated false skips the check for any
        /// code.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if (this.IsCalculated == true)
            {
                if (this.CalculationMethodCode.GetValueOrDefault() <= 0)
                {
                    // The member name ties the error to CalculationMethodCode rather than to the
                    // whole object.
                    yield return new ValidationResult(Appraisal.Resources.AppraisalCategoryRes.CalculationMethodRequired, new[] { "CalculationMethodCode" });
                }
            }

        }
        #endregion

    }
}
