/*
 * Holds one department: a text code with an Arabic and an English name.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Department
    {
        public string DepartmentCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
