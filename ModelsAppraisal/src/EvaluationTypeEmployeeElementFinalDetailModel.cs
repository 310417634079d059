/*
 * Maps one final-detail row of an employee's evaluation, in table
 * EvaluationTypeEmployeeElementFinalDetails. It mirrors the detail model's element, category and
 * value fields and adds an EvaluateComment. It is linked to the master evaluation through
 * EvaluationTypeEmployeeElementCode.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;
namespace Models.Appraisal
{
    [Table("EvaluationTypeEmployeeElementFinalDetails", Schema = "Appraisal")]
    [PrimaryKey("FinalDetailCode")]
    [MasterTable("EvaluationTypeEmployeeElement", "dbo")]
    [MasterTableForeignKey("EvaluationTypeEmployeeElementCode")]
    public class EvaluationTypeEmployeeElementFinalDetailModel : IAuditModel
    {

        /// <summary>
        /// Key column named FinalDetailCode by the PrimaryKey attribute; nullable, so the model can
        /// hold no key.
        /// </summary>
        public int? FinalDetailCode { get; set; }
        /// <summary>
        /// A plain int, so this link always has a value, unlike the nullable link in the detail
        /// model.
        /// </summary>
        public int EvaluationTypeEmployeeElementCode { get; set; }
        public int AppraisalElementCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public string Comment { get; set; }
        public double? ActualValue { get; set; }
        public double? NewActualValue { get; set; }
        public bool IsApproved { get; set; }
        /// <summary>
        /// Kept separate from Comment, so both texts are stored side by side.
        /// </summary>
        public string EvaluateComment { get; set; }
        public int? TargetValue { get; set; }
        public string ElementName { get; set; }
        public string CategoryName { get; set; }
        public string ElementDescription { get; set; }

        public EvaluationTypeEmployeeElementModel EvaluationTypeEmployeeElement { get; set; }
        
    }
}
