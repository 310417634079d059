/*
 * Per-type evaluation settings: percentages for subordinates and colleagues, minimum and maximum
 * staff evaluation limits with their type bytes, repeat-evaluation rules, optional days for
 * employee opinion, and flags to hide promotion status or courses.
 */
using System.ComponentModel;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// EvaluationTypeCode is the only code, so each setup belongs to one evaluation type.
    /// </summary>
    public class EvaluationTypeSetup
    {
        public int EvaluationTypeCode { get; set; }
        public double SubordinatesPercentage { get; set; }
        public double ColleaguesOfSameDepartmentPercentage { get; set; }
        public double ColleaguesOfOtherDepartmentPercentage { get; set; }
        public int MinPercentageStaffEvalByOtherDepartment { get; set; }
        public int MinPercentageStaffEvalBySameDepartment { get; set; }
        public bool PlacementGradesMinStaffEvalByOtherDepartment { get; set; }
        public bool PlacementGradesMinStaffEvalInSameDepartment { get; set; }
        public bool NotAllowedEvaluateSameEmployeesPreviouslyEvaluated { get; set; }
        public bool NotAllowedEvaluateSameEmployeeWhoEvaluatedYou { get; set; }
        /// <summary>
        /// DefaultValue from System.ComponentModel only records 1 as metadata; a new instance still
        /// starts with 0 in these bytes unless set.
        /// </summary>
        [DefaultValue(1)]
        public byte MinStaffEvalBySameDepartmentType { get; set; }
        [DefaultValue(1)]
        public byte MinStaffEvalByOtherDepartmentType { get; set; }
        [DefaultValue(1)]
        public byte MaxEvalFromOtherDepartmentType { get; set; }
        public double MaxEvalFromOtherDepartment { get; set; }
        public int? NumDaysAllowedForEmpOpinionEvaluationElements { get; set; }
        public int? NumDaysAllowedForEmpOpinionEvaluation { get; set; }
        public bool HidePromotionStatus { get; set; }
        public bool HideCourses { get; set; }

        public virtual EvaluationType EvaluationType { get; set; }
    }
}
