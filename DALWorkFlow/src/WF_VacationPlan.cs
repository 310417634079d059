/*
 * A planned vacation month for one employee, given as integer Month and Year.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_VacationPlan
    {
        public int EmployeeCode { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
