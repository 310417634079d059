/*
 * Holds one row of settings for each evaluation type. The Table attribute maps it to
 * EvaluationTypeSetup in the Appraisal schema, and EvaluationTypeCode is the column named by both
 * its PrimaryKey and MasterTableForeignKey attributes. Each setting carries a Display attribute
 * whose label comes from a key in EvaluationTypeRes, not from the property name. The settings mix
 * double percentages, int minimums, byte selectors and bool switches, and only the two day counts
 * are nullable. The class implements IAuditModel and has no behavior of its own.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("EvaluationTypeSetup", Schema = "Appraisal")]
    [PrimaryKey("EvaluationTypeCode")]
    [MasterTable("EvaluationTypes", "dbo")]
    [MasterTableForeignKey("EvaluationTypeCode")]
    public class EvaluationTypeSetupModel : IAuditModel
    {
        /// <summary>
        /// This is the only property without a Display attribute, so it has no resource label of
        /// its own.
        /// </summary>
        public int EvaluationTypeCode { get; set; }
        /// <summary>
        /// The Name value is a resource key looked up in EvaluationTypeRes, so renaming the
        /// property leaves the label unchanged, and renaming the key needs a matching resource
        /// entry.
        /// </summary>
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "SubordinatesPercentageLabel")]
        public double SubordinatesPercentage { get; set; }
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "ColleaguesOfSameDepartmentPercentageLabel")]
        public double ColleaguesOfSameDepartmentPercentage { get; set; }
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "ColleaguesOfOtherDepartmentPercentageLabel")]
        public double ColleaguesOfOtherDepartmentPercentage { get; set; }
        /// <summary>
        /// This minimum is an int, while the three weightings above are doubles, so fractional
        /// values fit only in the weightings.
        /// </summary>
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "MinPercentageStaffEvalByOtherDepartmentLabel")]
        public int MinPercentageStaffEvalByOtherDepartment { get; set; }
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "MinPercentageStaffEvalBySameDepartmentLabel")]
        public int MinPercentageStaffEvalBySameDepartment { get; set; }
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "PlacementGradesMinStaffEvalByOtherDepartmentLabel")]
        public bool PlacementGradesMinStaffEvalByOtherDepartment { get; set; }
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "PlacementGradesMinStaffEvalInSameDepartmentLabel")]
        public bool PlacementGradesMinStaffEvalInSameDepartment { get; set; }
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "NotAllowedEvaluateSameEmployeesPreviouslyEvaluatedLabel")]
        public bool NotAllowedEvaluateSameEmployeesPreviouslyEvaluated { get; set; }

        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "NotAllowedEvaluateSameEmployeeWhoEvaluatedYouLabel")]
        public bool NotAllowedEvaluateSameEmployeeWhoEvaluatedYou { get; set; }

        /// <summary>
        /// The label key starts with "Type" even though the property name does not; the key, not
        /// the property name, decides which text is shown.
        /// </summary>
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "TypeMinPercentageStaffEvalBySameDepartmentLabel")]
        public byte MinStaffEvalBySameDepartmentType { get; set; }

        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "TypeMinPercentageStaffEvalByOtherDepartmentLabel")]
        public byte MinStaffEvalByOtherDepartmentType { get; set; }

        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "MaxEvalFromOtherDepartmentTypeLabel")]
        public byte MaxEvalFromOtherDepartmentType { get; set; }

        /// <summary>
        /// This value is a double, unlike the two int minimums, and it is paired with the byte
        /// MaxEvalFromOtherDepartmentType above.
        /// </summary>
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "MaxEvalFromOtherDepartmentLabel")]
        public double MaxEvalFromOtherDepartment { get; set; }

        /// <summary>
        /// Both day counts are nullable, so an unset value stays null rather than reading as zero
        /// days.
        /// </summary>
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "NumDaysAllowedForEmpOpinionEvaluationElementsLabel")]
        public int? NumDaysAllowedForEmpOpinionEvaluationElements { get; set; }

        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "NumDaysAllowedForEmpOpinionEvaluationLabel")]
        public int? NumDaysAllowedForEmpOpinionEvaluation { get; set; }


        /// <summary>
        /// The two Hide switches are plain bools and default to false when a row does not set them.
        /// </summary>
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "HidePromotionStatusLabel")]
        public bool HidePromotionStatus { get; set; }

        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "HideCoursesLabel")]
        public bool HideCourses { get; set; }

    }
}
