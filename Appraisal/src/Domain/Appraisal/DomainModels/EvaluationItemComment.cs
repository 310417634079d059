/*
 * A comment and training note left by one employee on another's evaluation category, with a flag
 * for whether the evaluated employee may see it.
 */
namespace Domain.Appraisal.DomainModels
{
    public class EvaluationItemComment
    {
        public int EvaluationItemCommentCode { get; set; }
        public int EmployeeEvaluationCategoryCode { get; set; }
        public int EvaluatedByEmpCode { get; set; }
        public int EmployeeCode { get; set; }
        public string Comment { get; set; }
        public string TrainingNote { get; set; }
        public bool IsShowForEmployee { get; set; }
    }
}
