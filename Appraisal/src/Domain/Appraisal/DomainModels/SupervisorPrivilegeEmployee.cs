namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// An employee a supervisor may evaluate within a section.
    /// </summary>
    public class SupervisorPrivilegeEmployee
    {
        public int SupervisorPrivilegeEmployeeCode { get; set; }
        public int EmployeeCode { get; set; }
        public int SupervisorPrivilegeSectionCode { get; set; }

        public virtual SupervisorPrivilegeSection SupervisorPrivilegeSection { get; set; }
    }
}
