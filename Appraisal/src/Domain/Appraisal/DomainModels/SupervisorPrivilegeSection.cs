using System.Collections.Generic;

namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A section a supervisor may evaluate, wholly or for the listed employees.
    /// </summary>
    public class SupervisorPrivilegeSection
    {
        public int SupervisorPrivilegeSectionCode { get; set; }
        public int SupervisorEmployeeCode { get; set; }
        public string SectionCode { get; set; }
        public bool AllEmployee { get; set; }
        public byte? LocationCode { get; set; }

        public virtual ICollection<SupervisorPrivilegeEmployee> SupervisorPrivilegeEmployees { get; set; }
    }
}
