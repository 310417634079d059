/*
 * Links an employee to an orientation by their codes, with the orientation's names and a nullable
 * ClosingDate.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EmployeOrientationModel
    {

        public int? OrientationCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? ClosingDate { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
