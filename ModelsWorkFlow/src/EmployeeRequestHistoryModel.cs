/*
 * Holds one row of an employee's request history: the department approval as a number and a name,
 * the air ticket condition name, and the request's dates.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmployeeRequestHistoryModel
    {
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string AirTicketConditionName { get; set; }
        public int? EmployeeCode { get; set; }
        /// <summary>
        /// FromDate is the only date here that cannot be null.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime? RequestDate { get; set; }
        public DateTime? EffectDate { get; set; }
        public DateTime? ToDate { get; set; }
    }
}
