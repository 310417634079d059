using System;
using Models.Base;

namespace Models.Logging
{
    /// <summary>
    /// Filters of the audit log screen; a null filter is not applied.
    /// </summary>
    public class AuditDataSearch
    {
        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public int? UserCode { get; set; }

        public int? MenuCode { get; set; }

        public AuditTypes? AuditType { get; set; }

        /// <summary>
        /// Text that the user, menu or remarks of an entry must contain.
        /// </summary>
        public string Text { get; set; }
    }
}
