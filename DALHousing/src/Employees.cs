namespace DAL.Housing
{
    using System;

    /// <summary>
    /// The employees housed, with their section.
    /// </summary>
    public partial class Employees
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string SectionCode { get; set; }
    }
}
