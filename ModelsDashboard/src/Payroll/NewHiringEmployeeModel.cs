using System;

namespace Models.Dashboard.Payroll
{
    /// <summary>
    /// An employee hired or resigned in the searched month.
    /// </summary>
    public class NewHiringEmployeeModel
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string SectionName { get; set; }
        public DateTime? HiringDate { get; set; }
        public DateTime? ResignationDate { get; set; }
    }
}
