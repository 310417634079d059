/*
 * Maps the AppraisalElement table: an element's Arabic and other names, its descriptions, type,
 * target value and flags, plus five child lists of levels, categories, sections, positions and
 * employees. Validation uses DataAnnotations attributes, whose labels and messages resolve from
 * AppraisalElementRes keys. The constructor sets every child list to an empty list, so code that
 * builds an element can add children straight away. The category, section and position child
 * classes name AppraisalElementCode in their MasterTableForeignKey attribute, which matches this
 * class's key.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("AppraisalElement", Schema = "Appraisal")]
    [PrimaryKey("AppraisalElementCode")]
    public class AppraisalElementModel : IAuditModel
    {
        /// <summary>
        /// Nullable key, so an instance can exist before any code is assigned.
        /// </summary>
        public int? AppraisalElementCode { get; set; }

        /// <summary>
        /// Required and MaxLength 500 work together: a null, empty or whitespace name fails, and so
        /// does a name of 501 characters.
        /// </summary>
        [Display(Name = "Arabic_NameLabel", ResourceType = typeof(AppraisalElementRes))]
        [Required(ErrorMessageResourceName = "Arabic_NameRequired", ErrorMessageResourceType = typeof(AppraisalElementRes))]
        [MaxLength(500, ErrorMessageResourceName = "Arabic_NameExceededMaxLength", ErrorMessageResourceType = typeof(AppraisalElementRes))]
        public string Arabic_Name { get; set; }

        [Display(Name = "NameLabel", ResourceType = typeof(AppraisalElementRes))]
        [Required(ErrorMessageResourceName = "NameRequired", ErrorMessageResourceType = typeof(AppraisalElementRes))]
        [MaxLength(500, ErrorMessageResourceName = "NameExceededMaxLength", ErrorMessageResourceType = typeof(AppraisalElementRes))]
        public string Name { get; set; }

        [Display(Name = "DescriptionArLabel", ResourceType = typeof(AppraisalElementRes))]
        public string DescriptionAr { get; set; }

        [Display(Name = "DescriptionEnLabel", ResourceType = typeof(AppraisalElementRes))]
        public string DescriptionEn { get; set; }

        [Display(Name = "IsBasicLabel", ResourceType = typeof(AppraisalElementRes))]
        public bool IsBasic { get; set; }
        [Display(Name = "IsMandatoryValueLabel", ResourceType = typeof(AppraisalElementRes))]
        public bool IsMandatoryValue { get; set; }

        /// <summary>
        /// A byte cannot be null, so Required alone never fails here. Range 1 to 255 is what
        /// rejects the default 0, and it reuses the ElementTypeRequired message. Example: a new
        /// element left untouched has ElementTypeCode 0 and fails with that message.
        /// </summary>
        [Display(Name = "ElementTypeLabel", ResourceType = typeof(AppraisalElementRes))]
        [Required(ErrorMessageResourceName = "ElementTypeRequired", ErrorMessageResourceType = typeof(AppraisalElementRes))]
        [Range(1, 255, ErrorMessageResourceName = "ElementTypeRequired", ErrorMessageResourceType = typeof(AppraisalElementRes))]
        public Byte ElementTypeCode { get; set; }

        [Display(Name = "AppraisalElementGroup", ResourceType = typeof(AppraisalElementRes))]
        public int? AppraisalElementGroupCode { get; set; }

        /// <summary>
        /// Nullable, so Required can fail: a null TargetValue is rejected. With no Range set, 0 or
        /// a negative value passes.
        /// </summary>
        [Display(Name = "TargetValueLabel", ResourceType = typeof(AppraisalElementRes))]
        [Required(ErrorMessageResourceName = "TargetValueRequired", ErrorMessageResourceType = typeof(AppraisalElementRes))]
        public int? TargetValue { get; set; }

        [Display(Name = "DependOnEmployeeLabel", ResourceType = typeof(AppraisalElementRes))]
        public bool DependOnEmployee { get; set; }

        [Display(Name = "ElementDescriptionByLevelLabel", ResourceType = typeof(AppraisalElementRes))]
        public bool ElementDescriptionByLevel { get; set; }

        [Display(Name = "ForAllCompanyLabel", ResourceType = typeof(AppraisalElementRes))]
        public bool ForAllCompany { get; set; }

        [Display(Name = "IsClosedLabel", ResourceType = typeof(AppraisalElementRes))]
        public bool IsClosed { get; set; }

        /// <summary>
        /// The creator and creation time are non-nullable, so an unset CreationDate holds
        /// DateTime.MinValue. The modifier and modification fields below are nullable and can stay
        /// null. The Hijri fields keep their dates as strings.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public bool CantEdit { get; set; }
        public bool ForManagers { get; set; }
        public bool IsElementForManager { get; set; }
        public List<AppraisalElementLevelModel> AppraisalElementLevels { get; set; }
        public List<AppraisalElementCategoryModel> AppraisalElementCategories { get; set; }
        public List<AppraisalElementSectionModel> AppraisalElementSections { get; set; }
        public List<AppraisalElementPositionModel> AppraisalElementPositions { get; set; }
        public List<AppraisalElementEmployeeModel> AppraisalElementEmployees { get; set; }

        /// <summary>
        /// Creating all five lists up front lets callers use Add or iterate without a null check. A
        /// setter can still replace any list with null afterwards.
        /// </summary>
        public AppraisalElementModel()
        {
            AppraisalElementCategories = new List<AppraisalElementCategoryModel>();
            AppraisalElementSections = new List<AppraisalElementSectionModel>();
            AppraisalElementPositions = new List<AppraisalElementPositionModel>();
            AppraisalElementEmployees = new List<AppraisalElementEmployeeModel>();
            AppraisalElementLevels = new List<AppraisalElementLevelModel>();
        }
    }
}
