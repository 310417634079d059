namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A notification sent (IsSent) or failed (ErrorReason) for an employee on a day: the record that
    /// keeps a kind from being sent twice.
    /// </summary>
    [Table("NotificationFlag")]
    public partial class NotificationFlag
    {
        [Key]
        public int NotificationFlagCode { get; set; }
        public int EmployeeCode { get; set; }
        public int NotificationTypeCode { get; set; }
        public DateTime NotificationDate { get; set; }
        public byte NotificationKind { get; set; }
        public bool SendByEmail { get; set; }
        public bool SendByWhatsApp { get; set; }
        public bool SendByFirebaseNotif { get; set; }
        public bool IsSent { get; set; }
        public string ErrorReason { get; set; }

        public virtual NotificationTemplateType NotificationTemplateType { get; set; }
    }
}
