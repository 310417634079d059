/*
 * Central report definition: names in several languages, the report file, a fixed formula, display
 * and grouping flags, and optional menu and privilege codes. Its seven collections hold the link
 * rows that tie a report to parameters, app modules, clients, excluded countries, formulas, and
 * the security groups and users attached to it. Each link type carries a ReportCode pointing back
 * here, so a link placed in one of these sets and its Report reference describe the same pairing.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    
    public partial class Reports
    {
        /// <summary>
        /// Every collection starts as an empty HashSet, so the sets are non-null on a new object
        /// and adding the same link instance twice keeps one entry.
        /// </summary>
        public Reports()
        {
            this.ParameterReports = new HashSet<ParameterReport>();
            this.ReportsAppModules = new HashSet<ReportsAppModule>();
            this.ReportsClients = new HashSet<ReportsClient>();
            this.ReportsExceptCountries = new HashSet<ReportsExceptCountry>();
            this.ReportsFormulas = new HashSet<ReportsFormula>();
            this.ReportSecurityGroups = new HashSet<ReportSecurityGroup>();
            this.ReportSecurityUsers = new HashSet<ReportSecurityUser>();
        }
    
        public int ReportCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ReportName { get; set; }
        public bool AllClient { get; set; }
        public bool NeedPublish { get; set; }
        public bool AvailableToCustomer { get; set; }
        public string FixedFormula { get; set; }
        public string Description { get; set; }
        public bool PassFixedFormulaToSupReport { get; set; }
        public bool ShowGroup { get; set; }
        public bool ShowSeparatedPage { get; set; }
        public Nullable<int> DefaultTableGroupPrefix { get; set; }
        public Nullable<int> DefaultGroupCode { get; set; }
        public bool Sortable { get; set; }
        public bool ShowMonthAndYear { get; set; }
        public bool CanReadPayRoll { get; set; }
        public string ReportNameEn { get; set; }
        public string DescriptionEn { get; set; }
        public string ReportNo { get; set; }
        public string FileName { get; set; }
        public bool ShowMonthAndYear2 { get; set; }
        public bool DependOnFinancialPrivilege { get; set; }
        public bool ShowCalcNo { get; set; }
        /// <summary>
        /// SystemMenuCode and SecurityPrivilegeCode are nullable, so a report may carry neither a
        /// menu key nor a privilege key.
        /// </summary>
        public Nullable<int> SystemMenuCode { get; set; }
        public Nullable<int> SecurityPrivilegeCode { get; set; }
        public bool IsPredefined { get; set; }
    
        public virtual ICollection<ParameterReport> ParameterReports { get; set; }
        public virtual ICollection<ReportsAppModule> ReportsAppModules { get; set; }
        public virtual ICollection<ReportsClient> ReportsClients { get; set; }
        public virtual ICollection<ReportsExceptCountry> ReportsExceptCountries { get; set; }
        public virtual ICollection<ReportsFormula> ReportsFormulas { get; set; }
        public virtual ICollection<ReportSecurityGroup> ReportSecurityGroups { get; set; }
        public virtual ICollection<ReportSecurityUser> ReportSecurityUsers { get; set; }
    }
}
