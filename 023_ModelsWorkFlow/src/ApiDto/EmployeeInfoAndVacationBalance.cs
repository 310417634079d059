using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class EmployeeInfoAndVacationBalance
    {
        public string Annual { get; set; }
        public string DayOff { get; set; }
        public string Holiday { get; set; }
        public string Other { get; set; }
        public decimal? TotalVacationsBalance { get; set; }
        public string PendingAnnual { get; set; }
        public string PendingDayOff { get; set; }
        public string PendingHoliday { get; set; }
        public string PendingOther { get; set; }
        public decimal? TotalPendingVacationsBalance { get; set; }
        public string PositionName { get; set; }
        public string LocationName { get; set; }
        public string DivisionName { get; set; }
        public string DepartmentName { get; set; }
        public string SectionName { get; set; }
        public string HiringDateString { get; set; }
        public string HiringDateHijri { get; set; }
    }
}
