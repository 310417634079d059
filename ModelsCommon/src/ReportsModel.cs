/*
 * Describes a report: its two names, a fixed formula and key, other styles as lookups, and the
 * security groups and users linked to it, plus two flags.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ReportsModel : global::Models.Base.IAuditModel
    {
        public bool AllClient { get; set; }
        public string FixedFormula { get; set; }
        public string FixedFormulaKey { get; set; }
        public List<global::Models.Base.LookupModel> OtherReportStyles { get; set; }
        /// <summary>
        /// Nullable, so the code can be left unset.
        /// </summary>
        public int? ReportCode { get; set; }
        public string ReportName { get; set; }
        public string ReportNameEn { get; set; }
        public List<ReportSecurityGroupModel> ReportSecurityGroups { get; set; }
        public List<ReportSecurityUserModel> ReportSecurityUsers { get; set; }
        public bool ShowMonthAndYear { get; set; }
    }
}
