/*
 * Criteria for the percentage report: nullable authority codes, an optional date range and the
 * user's locations.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionAuthoritiesPercentageSearch
    {
        public List<int?> SrchAuthorityCodes { get; set; }
        public DateTime? DtFromDate { get; set; }
        public DateTime? DtToDate { get; set; }
        public List<int> SrchUserLocations { get; set; }
    }
}
