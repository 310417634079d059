using System;
using System.Collections.Generic;

namespace Models.ConsolidatedDashboard.Personnel
{
    /// <summary>
    /// Filters of the branches' daily attendance chart and its employee list; the central vacation type and career level are turned into each branch's own codes.
    /// </summary>
    public class DailyAttandanceSearch
    {
        public List<int> SrchBranches { get; set; }
        public int BranchCode { get; set; }
        public string BranchName { get; set; }
        public DateTime FromAttandanceDate { get; set; }
        public DateTime ToAttandanceDate { get; set; }
        public int CentralVacationCode { get; set; }
        public int VacationCode { get; set; }
        public int? CentralCareerLevelCode { get; set; }
        public int? CareerLevelCode { get; set; }
        public string SectionCodes { get; set; }
        public string EmployeeCodes { get; set; }
    }
}
