namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_VacationPlan
    {
        public int EmployeeCode { get; set; } //#guess
        public int Month { get; set; } //#guess
        public int Year { get; set; } //#guess
    }
}
