using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class VacationPlanModel
    {
        public int EmployeeCode { get; set; } //#guess
        public int Month { get; set; } //#guess
        public int Year { get; set; } //#guess
    }
}
