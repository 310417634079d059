/*
 * Maps one row of table Appraisal.AppraisalElementEmployee, which pairs an employee with an
 * appraisal element. The attributes name AppraisalElement as the master table and
 * AppraisalElementCode as the column that ties each row to it.
 */
using Models.Base;
using System.ComponentModel.DataAnnotations.Schema;
namespace Models.Appraisal
{
    [Table("AppraisalElementEmployee", Schema = "Appraisal")]
    [PrimaryKey("AppraisalElementEmployeeCode")]
    [MasterTable("AppraisalElement", "dbo")]
    [MasterTableForeignKey("AppraisalElementCode")]
    public class AppraisalElementEmployeeModel : IAuditModel
    {

        /// <summary>
        /// Primary key column, as named by the PrimaryKey attribute on the class.
        /// </summary>
        public int AppraisalElementEmployeeCode { get; set; }
        public int AppraisalElementCode { get; set; }
        public int EmployeeCode { get; set; }
        public bool IsSelected { get; set; }
        public string EmployeeName { get; set; }
    }
}
