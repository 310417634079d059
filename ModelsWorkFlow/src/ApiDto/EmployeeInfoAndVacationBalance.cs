/*
 * Holds an employee's vacation balances by kind, with their pending amounts and totals. It also
 * carries the position, location and organisation names and the hiring date, all as text.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class EmployeeInfoAndVacationBalance
    {
        public double Annual { get; set; }
        public double DayOff { get; set; }
        public double Holiday { get; set; }
        public double Other { get; set; }
        /// <summary>
        /// Both totals are stored rather than computed from the four kinds, so each one is whatever
        /// value the sender sets.
        /// </summary>
        public double TotalVacationsBalance { get; set; }
        public double PendingAnnual { get; set; }
        public double PendingDayOff { get; set; }
        public double PendingHoliday { get; set; }
        public double PendingOther { get; set; }
        public double TotalPendingVacationsBalance { get; set; }
        public string PositionName { get; set; }
        public string LocationName { get; set; }
        public string DivisionName { get; set; }
        public string DepartmentName { get; set; }
        public string SectionName { get; set; }
        public string HiringDateString { get; set; }
        public string HiringDateHijri { get; set; }
    }
}
