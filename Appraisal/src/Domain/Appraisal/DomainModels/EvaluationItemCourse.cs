/*
 * Ties a course code to an evaluation category, the evaluating employee and the evaluated
 * employee, by codes only.
 */
namespace Domain.Appraisal.DomainModels
{
    public class EvaluationItemCourse
    {
        public int EvaluationItemCourseCode { get; set; }
        public int EmployeeEvaluationCategoryCode { get; set; }
        public int EvaluatedByEmpCode { get; set; }
        public int EmployeeCode { get; set; }
        public int CourseCode { get; set; }
    }
}
