using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// A nomination round of a candidacy type (CandidacySetup): for a year (AnnualMonthly 0) or for
    /// months of the year (AnnualMonthly 1, FromMonth to ToMonth), open for nominations until ToDate.
    /// </summary>
    public class CandidacySetupModel : IAuditModel
    {
        public int AnnualMonthly { get; set; }
        public int? CandidacySetupCode { get; set; }
        public int CandidacyTypeCode { get; set; }
        public string CandidacyTypeName { get; set; }
        public int Year { get; set; }
        public int? FromMonth { get; set; }
        public int? ToMonth { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
}
