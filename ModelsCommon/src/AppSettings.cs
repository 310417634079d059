using System;

namespace Models.Common
{
    /// <summary>
    /// Settings of the selected branch that the web site loads once after sign-in and keeps in
    /// the application state: the administrative-communication mode, the main location, the
    /// branch's time zone and whether auditing is on.
    /// </summary>
    public class AppSettings
    {
        public int ACMode { get; set; }
        public byte MainLocationCode { get; set; }
        public TimeZoneInfo TimeZoneInfo { get; set; }
        public bool AuditingDataEnabled { get; set; }
    }
}
