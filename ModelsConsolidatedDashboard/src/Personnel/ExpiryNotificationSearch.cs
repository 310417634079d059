using System;
using System.Collections.Generic;

namespace Models.ConsolidatedDashboard.Personnel
{
    /// <summary>
    /// Filters of the branches' expiry and missed notification charts and lists; a null ExpiryNotificationCode means every kind of document; SearchType 1 asks for expiring and 2 for missing documents.
    /// </summary>
    public class ExpiryNotificationSearch
    {
        public List<int> SrchBranches { get; set; }
        public int BranchCode { get; set; }
        public string BranchName { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string SectionCodes { get; set; }
        public string EmployeeCodes { get; set; }
        public int? ExpiryNotificationCode { get; set; }
        public int SearchType { get; set; }
    }
}
