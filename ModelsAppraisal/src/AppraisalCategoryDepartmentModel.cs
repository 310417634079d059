/*
 * Maps a row of the AppraisalCategoryDepartment table in the Appraisal schema, pairing a
 * department code with an appraisal category and a grade. Display labels and the
 * required-department message come from keys in AppraisalCategoryDepartmentRes.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("AppraisalCategoryDepartment", Schema = "Appraisal")]
    [PrimaryKey("AppraisalCategoryDepartmentCode")]
    public class AppraisalCategoryDepartmentModel : IAuditModel
    {
        public int? AppraisalCategoryDepartmentCode { get; set; }

        /// <summary>
        /// Required rejects null, empty and whitespace-only strings, because AllowEmptyStrings is
        /// left false.
        /// </summary>
        [Display(Name = "DepartmentLabel", ResourceType = typeof(AppraisalCategoryDepartmentRes))]
        [Required(ErrorMessageResourceName = "DepartmentRequired", ErrorMessageResourceType = typeof(AppraisalCategoryDepartmentRes))]
        public string DepartmentCode { get; set; }

        /// <summary>
        /// No validation attribute is set here, so a default of 0 passes model validation.
        /// </summary>
        public int AppraisalCategoryCode { get; set; }

        [Display(Name = "AppraisalGradeLabel", ResourceType = typeof(AppraisalCategoryDepartmentRes))]
        public int AppraisalGrade { get; set; }

        [Display(Name = "AppraisalCategoryNameLabel", ResourceType = typeof(AppraisalCategoryDepartmentRes))]
        public string AppraisalCategoryName { get; set; }
    }
}
