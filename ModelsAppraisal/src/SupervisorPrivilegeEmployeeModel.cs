/*
 * Marks whether one employee is selected under a supervisor's section privilege in
 * Appraisal.SupervisorPrivilegeEmployee, linked to its section row by
 * SupervisorPrivilegeSectionCode.
 */
#region #USING

using System.ComponentModel.DataAnnotations.Schema;
using Models.Base;

#endregion

namespace Models.Appraisal
{
    [Table("SupervisorPrivilegeEmployee", Schema = "Appraisal")]
    [PrimaryKey("SupervisorPrivilegeEmployeeCode")]
    public class SupervisorPrivilegeEmployeeModel : IAuditModel
    {
        public int SupervisorPrivilegeEmployeeCode { get; set; }
        public int SupervisorPrivilegeSectionCode { get; set; }
        public int EmployeeCode { get; set; }
        public bool IsSelected { get; set; }

        #region Non Mapped

        /// <summary>
        /// The employee name and section code travel alongside the stored codes.
        /// </summary>
        public string EmployeeName { get; set; }

        public string SectionCode { get; set; }

        #endregion

    }
}
