using System;
using System.Collections.Generic;

namespace Models.ConsolidatedDashboard
{
    /// <summary>
    /// Filters of the consolidated employee reports: the report, the branches, the payroll month, the attendance days and the employee, date and organisation filters (central codes are turned into each branch's own codes).
    /// </summary>
    public class ConsolidatedReportSearch
    {
        public int ReportCode { get; set; }
        public List<int> BranchCodeList { get; set; }
        public int BranchCode { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public DateTime? FirstAttendaceDate { get; set; }
        public DateTime? SecondAttendaceDate { get; set; }
        public int FromEmployeeCode { get; set; }
        public int ToEmployeeCode { get; set; }
        public int? IsActive { get; set; }
        public DateTime? HiringFromDate { get; set; }
        public DateTime? HiringToDate { get; set; }
        public DateTime? ResignationFromDate { get; set; }
        public DateTime? ResignationToDate { get; set; }
        public List<string> DivisionCodeList { get; set; }
        public List<string> DepartmentCodeList { get; set; }
        public List<string> SectionCodeList { get; set; }
        public List<string> DivisionCentralCodeList { get; set; } = new List<string>();
        public List<string> DepartmentCentralCodeList { get; set; } = new List<string>();
        public List<string> SectionCentralCodeList { get; set; } = new List<string>();
    }
}
