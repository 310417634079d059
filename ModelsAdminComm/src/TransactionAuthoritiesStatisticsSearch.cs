/*
 * Criteria for authority statistics: an optional authority code, an optional date range and the
 * user's locations.
 */
using System;
using System.Collections.Generic;

namespace Models.AdminComm
{
    public class TransactionAuthoritiesStatisticsSearch
    {
        public int? AuthorityCode { get; set; }
        public DateTime? DtFromDate { get; set; }
        public DateTime? DtToDate { get; set; }
        public List<int> SrchUserLocations { get; set; }
    }
}
