using System;

namespace Models.Dashboard.Payroll
{
    /// <summary>
    /// An employee who reaches the end-of-service age in the searched year.
    /// </summary>
    public class EmployeeEndOfServiceModel
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string SectionName { get; set; }
        public DateTime? BirthDate { get; set; }
    }
}
