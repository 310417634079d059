/*
 * Maps the DepartmentEvaluationCategory table: one appraisal category inside a department
 * evaluation, marked mandatory or not and given a percentage. DepartmentEvaluationModel holds
 * these rows in DepartmentEvaluationCategories.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("DepartmentEvaluationCategory", Schema = "Appraisal")]
    [MasterTable("DepartmentEvaluation", "dbo")]
    [PrimaryKey("DepartmentEvaluationCategoryCode")]
    [MasterTableForeignKey("DepartmentEvaluationCode")]
    public class DepartmentEvaluationCategoryModel : IAuditModel
    {
        public int DepartmentEvaluationCategoryCode { get; set; }
        public int DepartmentEvaluationCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public bool IsMandatory { get; set; }
        /// <summary>
        /// A double with no Range, so any value, including a negative one, passes model validation.
        /// </summary>
        public double Percentage { get; set; }
    }
}
