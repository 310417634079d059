/*
 * Maps one row of Appraisal.EvaluationItemPromotionStatus, storing a promotion status code for an
 * employee under an evaluation category and an evaluating employee.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;
namespace Models.Appraisal
{
    [Table("EvaluationItemPromotionStatus", Schema = "Appraisal")]
    [PrimaryKey("EvaluationItemPromotionStatusCode")]
    public class EvaluationItemPromotionStatusModel : IAuditModel
    {
        /// <summary>
        /// Nullable, so the model can hold no key.
        /// </summary>
        public int? EvaluationItemPromotionStatusCode { get; set; }
        public int EmployeeEvaluationCategoryCode { get; set; }
        public int EvaluatedByEmpCode { get; set; }
        public int EmployeeCode { get; set; }
        public int PromotionStatusCode { get; set; }
    }
}
