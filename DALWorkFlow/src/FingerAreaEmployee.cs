/*
 * Links an employee code to a finger area code, one pair per row.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerAreaEmployee
    {
        public int EmployeeCode { get; set; }
        public int FingerAreaCode { get; set; }
    }
}
