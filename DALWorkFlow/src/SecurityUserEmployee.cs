/*
 * Links a security user code to an employee code, one pair per row.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class SecurityUserEmployee
    {
        public int SecurityUserCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}
