/*
 * Row model for the Appraisal.EvaluationTypeAllowedEvaluate table. Its attributes name
 * EvaluationTypes as the master and EvaluationTypeCode as the foreign key. Each row pairs an
 * employee and an appraisal category with a supervisor flag.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [MasterTable("EvaluationTypes", "dbo")]
    [Table("EvaluationTypeAllowedEvaluate", Schema = "Appraisal")]
    [PrimaryKey("EvaluationTypeAllowedEvaluateCode")]
    [MasterTableForeignKey("EvaluationTypeCode")]
    public class EvaluationTypeAllowedEvaluateModel : IAuditModel
    {
        public int EvaluationTypeAllowedEvaluateCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public int EmployeeCode { get; set; }
        public int AppraisalCategoryCode { get; set; }
        public bool IsSupervisor { get; set; }
    }
}
