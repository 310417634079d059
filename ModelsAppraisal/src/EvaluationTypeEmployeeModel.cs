/*
 * Row model for the Appraisal.EvaluationTypeEmployee table, whose attributes name EvaluationTypes
 * as the master and EvaluationTypeCode as the foreign key. Each row lists one employee for an
 * evaluation type, with department, section and division codes as text, names and a selection
 * flag.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [MasterTable("EvaluationTypes", "dbo")]
    [Table("EvaluationTypeEmployee", Schema = "Appraisal")]
    [PrimaryKey("EvaluationTypeEmployeeCode")]
    [MasterTableForeignKey("EvaluationTypeCode")]
    public class EvaluationTypeEmployeeModel : IAuditModel
    {
        public int EvaluationTypeEmployeeCode { get; set; }
        public int EmployeeCode { get; set; }
        public int EvaluationTypeCode { get; set; }
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public string DivisionCode { get; set; }
        public string EmployeeName { get; set; }
        public string GeneralTypeName { get; set; }
        public bool IsSelected { get; set; }
    }
}
