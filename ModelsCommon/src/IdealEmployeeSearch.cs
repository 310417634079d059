using System;
using System.Collections.Generic;

namespace Models.Common
{
    /// <summary>
    /// The voting a voting screen shows: the one of the candidacy type in the year and month, else
    /// the one open today; SrchUserId is the voter.
    /// </summary>
    public class IdealEmployeeSearch
    {
        public int SrchUserId { get; set; }
        public int? SrchCandidacyTypeCode { get; set; }
        public int? SrchYear { get; set; }
        public int? SrchMonth { get; set; }
    }
}
