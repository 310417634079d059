using System;
using System.Collections.Generic;

namespace Models.Base
{
    /// <summary>
    /// Filters of the salary statistics: the payroll year and month, the employee status and the
    /// comma-separated section and employee codes the user may see.
    /// </summary>
    public class EmployeeSalaryStatisticsSearch
    {
        public int Year { get; set; }

        public int Month { get; set; }

        public int EmployeeStatus { get; set; }

        /// <summary>
        /// 1 active, 2 hired in the period, 3 resigned, 4 resigned with settlement.
        /// </summary>
        public int EmployeeStausID { get; set; }

        public string CountryCode { get; set; }

        public int? BandCode { get; set; }

        public string SectionCode { get; set; }

        public string SectionCodes { get; set; }

        public string EmployeeCodes { get; set; }

        public string EmployeeCodesFullOption { get; set; }

        public string SrcDepartmentCodes { get; set; }

        public string SrcPromotionReasons { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public int BranchCode { get; set; }

        public string BranchName { get; set; }

        public List<int> BranchesIdz { get; set; }
    }
}
