/*
 * Maps one element row within an employee's evaluation, recording approval, a comment, and target,
 * actual and new actual values. The attributes name EvaluationTypeEmployeeElement as the master
 * table, joined through EvaluationTypeEmployeeElementCode.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;
namespace Models.Appraisal
{
    [Table("EvaluationTypeEmployeeElementDetail", Schema = "Appraisal")]
    [PrimaryKey("EvaluationTypeEmployeeElementDetailCode")]
    [MasterTable("EvaluationTypeEmployeeElement", "dbo")]
    [MasterTableForeignKey("EvaluationTypeEmployeeElementCode")]
    public class EvaluationTypeEmployeeElementDetailModel : IAuditModel
    {

        public int? EvaluationTypeEmployeeElementDetailCode { get; set; }
        /// <summary>
        /// Nullable here, while the final-detail model uses a plain int for the same link.
        /// </summary>
        public int? EvaluationTypeEmployeeElementCode { get; set; }
        public int AppraisalElementCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public bool IsApproved { get; set; }
        public string Comment { get; set; }
        public string ElementName { get; set; }
        public string CategoryName { get; set; }
        public string ElementDescription { get; set; }
        public int? TargetValue { get; set; }
        /// <summary>
        /// Both the actual value and the new actual value are nullable doubles, so either can be
        /// absent on its own.
        /// </summary>
        public double? ActualValue { get; set; }
        public double? NewActualValue { get; set; }

        /// <summary>
        /// Navigation to the owning evaluation, which holds this row in its
        /// EvaluationTypeEmployeeElementDetails list.
        /// </summary>
        public EvaluationTypeEmployeeElementModel EvaluationTypeEmployeeElement { get; set; }
        
    }
}
