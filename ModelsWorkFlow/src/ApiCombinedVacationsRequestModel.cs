/*
 * Carries a combined vacations request as the work-flow API takes it: an optional overall period,
 * the employee and approving department, day counts, and the vacation lines.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiCombinedVacationsRequestModel
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int UnitNumber { get; set; }
        public bool IsCombined { get; set; }
        public long? VacationRequestId { get; set; }
        public bool DisplayFromSig { get; set; }
        public DateTime? AddDate { get; set; }
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public int EmployeeId { get; set; }
        public int DaysCount { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new instance can be iterated or added to without a null
        /// check, unless a caller sets it to null.
        /// </summary>
        public List<ApiCombinedVacationsRequestDetailModel> CombinedVacationsRequestDetails { get; set; } = new List<ApiCombinedVacationsRequestDetailModel>();
        public int VacationTypeId { get; set; }
    }
}
