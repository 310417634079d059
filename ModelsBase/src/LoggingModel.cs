namespace Models.Base
{
    /// <summary>
    /// One audit entry of a screen: the kind of change, its remarks in English and Arabic, and
    /// the record before and after the change.
    /// </summary>
    public class LoggingModel
    {
        public AuditTypes AuditType { get; set; }

        public string Remarks { get; set; }

        public string RemarksAr { get; set; }

        /// <summary>
        /// Null for an insert.
        /// </summary>
        public IAuditModel OldEntity { get; set; }

        /// <summary>
        /// Null for a delete.
        /// </summary>
        public IAuditModel NewEntity { get; set; }
    }
}
