/*
 * Maps the EvaluationItemCourse table, which links a course code to an employee evaluation
 * category, the evaluator and the employee. These are the same three codes
 * EvaluationItemCommentModel carries.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("EvaluationItemCourse", Schema = "Appraisal")]
    [PrimaryKey("EvaluationItemCourseCode")]
    public class EvaluationItemCourseModel : IAuditModel
    {
        public int? EvaluationItemCourseCode { get; set; }

        public int EmployeeEvaluationCategoryCode { get; set; }

        public int EvaluatedByEmpCode { get; set; }

        public int EmployeeCode { get; set; }

        public int CourseCode { get; set; }
    }
}
