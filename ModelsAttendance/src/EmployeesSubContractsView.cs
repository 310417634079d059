using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// One of the employee's contracts (the main one or a sub-contract), as the profile lists them.
    /// </summary>
    public class EmployeesSubContractsView
    {
        public int EmployeeCode { get; set; }
        public int ContractCode { get; set; }
        public string ContractName { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool IsSubContract { get; set; }
    }
}
