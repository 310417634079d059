/*
 * Carries one employee with the finger area codes tied to that employee, beside the employee's
 * names, position code and section code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmployeeFingerAreaModel
    {
        public List<int> FingerAreaCodes { get; set; }
        public string Arabic_Name { get; set; }
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string PositionCode { get; set; }
        public string SectionCode { get; set; }
    }
}
