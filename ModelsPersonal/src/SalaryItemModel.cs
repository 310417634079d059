/*
 * Pairs an EmployeeCode and a BandCode with a double ItemValue. All three are nullable, so any of
 * them may be unset.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class SalaryItemModel
    {
        public int? EmployeeCode { get; set; }
        public int? BandCode { get; set; }
        public double? ItemValue { get; set; }
    }
}
