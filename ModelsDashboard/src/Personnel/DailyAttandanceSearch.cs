using System;

namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// Filters of the daily attendance chart and its employee list.
    /// </summary>
    public class DailyAttandanceSearch
    {
        public DateTime FromAttandanceDate { get; set; }
        public DateTime ToAttandanceDate { get; set; }
        public string VacationTypeCodes { get; set; }
        public int VacationCode { get; set; }
        public int? CareerLevelCode { get; set; }
        public string SectionCodes { get; set; }
        public string EmployeeCodes { get; set; }
        public string EmployeeCodesFullOption { get; set; }
    }
}
