/*
 * Names an employee and a month and year for a vacation plan.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class VacationPlanModel
    {
        public int EmployeeCode { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
