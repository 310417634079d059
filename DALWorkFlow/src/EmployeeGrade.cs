/*
 * Lists an employee grade by integer code and names, with a Closed flag.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class EmployeeGrade
    {
        public bool Closed { get; set; }
        public string Arabic_Name { get; set; }
        public int EmployeeGradeCode { get; set; }
        public string Name { get; set; }
    }
}
