/*
 * Plain settable filter values travel from a dashboard request to its queries, and nothing here
 * checks them. Code lists come in three shapes: comma-separated strings, List<string> members and
 * single codes.
 */
using System;
using System.Collections.Generic;

namespace Models.Dashboard
{
    /// <summary>
    /// The filters of the dashboard charts and their detail lists; code lists are comma-separated strings as the queries split them.
    /// </summary>
    public class DashboardModelSearch
    {
        /// <summary>
        /// Year is a plain int that reads 0 when unset, while Month can be left null.
        /// </summary>
        public int Year { get; set; }
        public int? Month { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string SectionCodes { get; set; }
        public string EmployeeCodes { get; set; }
        public string EmployeeCodesFullOption { get; set; }
        public string CountryCode { get; set; }
        public int EmployeeStausID { get; set; }
        /// <summary>
        /// The List members have no initializer, so they are null until set. They sit beside string
        /// forms such as SrcDepartmentCodes that nothing here keeps in step with them.
        /// </summary>
        public List<string> srchDepartments { get; set; }
        public string SrcDepartmentCodes { get; set; }
        public string SrcPromotionReasons { get; set; }
        public string SrcVacationCode { get; set; }
        public string SrcPenaltyCode { get; set; }
        public string SrchLocations { get; set; }
        public int? Sex { get; set; }
        public int RequiredDocumentTypeCode { get; set; }
        public int TransactionTypeCode { get; set; }
        public int? RequestTypeId { get; set; }
        public int UserCode { get; set; }
        /// <summary>
        /// The three department flags are independent, so any mix of them can be set.
        /// </summary>
        public bool DeptPending { get; set; }
        public bool DeptAccepted { get; set; }
        public bool DeptRefused { get; set; }
        public bool HaveEmployee { get; set; }
        public List<string> PenaltyCodes { get; set; }
        public List<string> VacationCodes { get; set; }
    }
}
