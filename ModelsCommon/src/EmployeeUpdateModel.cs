/*
 * Carries the short English and Arabic names to set for one employee.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EmployeeUpdateModel
    {
        public int EmployeeCode { get; set; }
        public string ShortName { get; set; }
        public string ShortNameAr { get; set; }
    }
}
