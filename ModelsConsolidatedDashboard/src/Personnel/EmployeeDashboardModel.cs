using System;

namespace Models.ConsolidatedDashboard.Personnel
{
    /// <summary>
    /// One employee row of a branch's consolidated dashboard detail list; each query fills the columns it selects.
    /// </summary>
    public class EmployeeDashboardModel
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string SectionName { get; set; }
        public DateTime? HiringDate { get; set; }
        public DateTime? ResignationDate { get; set; }
        public double? LocalNet { get; set; }
        public DateTime? AttandanceDate { get; set; }
        public DateTime? AcTimeIn { get; set; }
        public DateTime? AcTimeOut { get; set; }
    }
}
