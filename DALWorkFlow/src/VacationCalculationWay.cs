/*
 * Holds a vacation calculation code with two optional month counts, Months1 and Months2.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class VacationCalculationWay
    {
        public Nullable<int> Months1 { get; set; }
        public Nullable<int> Months2 { get; set; }
        public int VacationCalcCode { get; set; }
    }
}
