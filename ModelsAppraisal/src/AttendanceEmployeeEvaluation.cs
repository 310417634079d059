/*
 * Plain holder of five integer codes for one employee evaluation: the employee, who evaluated
 * them, and category and evaluation references.
 */
namespace Models.Appraisal
{
    public class AttendanceEmployeeEvaluation
    {
        public int EmployeeCode { get; set; }
        public int EvaluatedByEmpCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public int EmployeeEvaluationCategoryCode { get; set; }
        public int EmployeeEvaluationCode { get; set; }
    }
}
