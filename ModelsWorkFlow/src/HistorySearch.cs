/*
 * Holds the filters of a request history search: result status, date range, employee, user, branch
 * and request type. The nullable filters can be left unset.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class HistorySearch
    {
        public int? SrchHistoryResultStatus { get; set; }
        public int HistoryEmployeeId { get; set; }
        public DateTime? SrchHistoryFromDate { get; set; }
        public int SrchUserId { get; set; }
        public DateTime? SrchHistoryToDate { get; set; }
        public int RequestType { get; set; }
        public int? HistoryBranchId { get; set; }
    }
}
