/*
 * Maps the EvaluationItemComment table: a comment and a training note that one evaluator writes on
 * an employee's evaluation category, plus the employee's name and an IsShowForEmployee flag.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("EvaluationItemComment", Schema = "Appraisal")]
    [PrimaryKey("EvaluationItemCommentCode")]
    public class EvaluationItemCommentModel : IAuditModel
    {
        /// <summary>
        /// Nullable key, so a comment can be built before it has a code.
        /// </summary>
        public int? EvaluationItemCommentCode { get; set; }

        public int EmployeeEvaluationCategoryCode { get; set; }

        public int EvaluatedByEmpCode { get; set; }

        public int EmployeeCode { get; set; }

        public string Comment { get; set; }

        public string TrainingNote { get; set; }

        public string EmployeeName { get; set; }

        public bool IsShowForEmployee { get; set; }
    }
}
