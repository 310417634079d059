/*
 * Links one employee code to one finger area code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaEmployeeModel
    {
        public int EmployeeCode { get; set; }
        public int FingerAreaCode { get; set; }
    }
}
