namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A data change of a user recorded by the audit.
    /// </summary>
    public partial class AuditData
    {
        [Key]
        public int AuditDataCode { get; set; }
        public int SecurityUserCode { get; set; }
        public Nullable<DateTime> LogDate { get; set; }
    }
}
