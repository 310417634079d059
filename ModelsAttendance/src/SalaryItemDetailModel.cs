using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// One salary item (band) of the employee's calculated salary of a month.
    /// </summary>
    public class SalaryItemDetailModel
    {
        public int BandCode { get; set; }
        public string BandName { get; set; }
        public double? Amount { get; set; }
        public bool IsDeduction { get; set; }
    }
}
