/*
 * Posts one employee code with the list of finger area codes for that employee.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerAreaEmployeesPostModel
    {
        public int EmployeeCode { get; set; }
        public List<int> FingerAreaCodes { get; set; }
    }
}
