/*
 * Grants a supervisor a section in Appraisal.SupervisorPrivilegeSection, with an AllEmployee flag
 * and a list of employee rows. Each employee row points back through
 * SupervisorPrivilegeSectionCode.
 */
#region #USING

using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Models.Base;
#endregion

namespace Models.Appraisal
{
    [Table("SupervisorPrivilegeSection", Schema = "Appraisal")]
    [PrimaryKey("SupervisorPrivilegeSectionCode")]
    public class SupervisorPrivilegeSectionModel : IAuditModel
    {
        public int? SupervisorPrivilegeSectionCode { get; set; }

        public int SupervisorEmployeeCode { get; set; }

        public string SectionCode { get; set; }

        public bool AllEmployee { get; set; }

        public bool IsSelected { get; set; }

        #region Non Mapped

        /// <summary>
        /// Not initialised, so it stays null until a list is assigned.
        /// </summary>
        public List<SupervisorPrivilegeEmployeeModel> SupervisorPrivilegeEmployees { get; set; }

        public string SectionName { get; set; }

        public byte? LocationCode { get; set; }

        #endregion

    }
}
