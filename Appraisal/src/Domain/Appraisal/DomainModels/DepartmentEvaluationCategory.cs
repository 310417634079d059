/*
 * Links one department evaluation to one appraisal category, marking whether the category is
 * mandatory and the percentage it carries, with both codes and the objects they name.
 */
namespace Domain.Appraisal.DomainModels
{
    public class DepartmentEvaluationCategory
    {
        public int DepartmentEvaluationCategoryCode { get; set; }
        public int DepartmentEvaluationCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public bool IsMandatory { get; set; }
        public double Percentage { get; set; }
        public virtual DepartmentEvaluation DepartmentEvaluation { get; set; }
        public virtual AppraisalCategory AppraisalCategory { get; set; }
    }
}
