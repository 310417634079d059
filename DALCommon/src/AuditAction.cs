namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// An action of a user recorded by the audit.
    /// </summary>
    public partial class AuditAction
    {
        [Key]
        public int AuditActionCode { get; set; }
        public int SecurityUserCode { get; set; }
        public Nullable<DateTime> ActionDate { get; set; }
    }
}
