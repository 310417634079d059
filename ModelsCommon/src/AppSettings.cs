using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    /// <summary>
    /// Settings of the selected branch that the web site loads once after sign-in and keeps in
    /// the application state: the administrative-communication mode, the main location, the
    /// branch's time zone, whether auditing is on and which modules are licensed.
    /// </summary>
    public class AppSettings
    {
        public int ACMode { get; set; }
        public byte MainLocationCode { get; set; }
        public TimeZoneInfo TimeZoneInfo { get; set; }
        public bool AuditingDataEnabled { get; set; }

        /// <summary>
        /// Whether each module is licensed on the branch (AppModules.IsLicensed).
        /// </summary>
        public Dictionary<SystemModules, bool> ModulesLicenses { get; set; } = new Dictionary<SystemModules, bool>();
    }
}
