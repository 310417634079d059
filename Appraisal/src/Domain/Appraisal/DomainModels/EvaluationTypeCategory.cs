/*
 * Attaches an appraisal category to an evaluation type with a mandatory flag, a percentage,
 * competency and KPI weights, an optional attendance point setup and a flag to ignore hierarchy
 * evaluation.
 */
namespace Domain.Appraisal.DomainModels
{
    public class EvaluationTypeCategory
    {
        public int EvaluationTypeCategoryCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public bool IsMandatory { get; set; }
        public double Percentage { get; set; }
        public double WeightCompetency { get; set; }
        public double WeightKPI { get; set; }
        /// <summary>
        /// AttendancePointSetupCode is nullable, so a category can have no attendance point setup.
        /// </summary>
        public int? AttendancePointSetupCode { get; set; }
        public bool IgnoreHierarchyEvaluation { get; set; }


        public virtual EvaluationType EvaluationType { get; set; }
        public virtual AppraisalCategory AppraisalCategory { get; set; }
        public virtual AttendancePointSetup AttendancePointSetup { get; set; }

    }
}
