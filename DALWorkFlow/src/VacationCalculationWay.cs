namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class VacationCalculationWay
    {
        public int? Months1 { get; set; }
        public int? Months2 { get; set; }
        public int VacationCalcCode { get; set; } //#guess
    }
}
