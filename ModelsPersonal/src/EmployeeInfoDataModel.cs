/*
 * Employee details held as text (sections, hourly salary, cost center, salary details) plus the
 * track's id and name and an over-budget flag.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class EmployeeInfoDataModel
    {
        public string EmpSections { get; set; }
        public int TrackId { get; set; }
        public string TrackName { get; set; }
        public string SalaryForHour { get; set; }
        public bool IsOverloadBudget { get; set; }
        public string EmpCostCenter { get; set; }
        public string SalaryDetails { get; set; }
    }
}
