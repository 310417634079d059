namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// An employee of the branch, with the columns the common layer reads.
    /// </summary>
    [Table("Employees")]
    public partial class Employee
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string EMail { get; set; }
        public Nullable<bool> Sex { get; set; }
        public string SectionCode { get; set; }
        public Nullable<byte> LocationCode { get; set; }
        public Nullable<byte> Active { get; set; }
    }
}
