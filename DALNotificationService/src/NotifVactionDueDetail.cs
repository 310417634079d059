/*
 * Maps one employee row of a vacation-balance mailing, with the address used, whether the mail was
 * sent and when, and a reason text.
 */
namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// An employee of a vacation-balance mailing and the outcome of the mail.
    /// </summary>
    [Table("NotifVactionDueDetail")]
    public partial class NotifVactionDueDetail
    {
        [Key]
        public int NotifVactionDueDetailCode { get; set; }
        /// <summary>
        /// Foreign key to NotifVactionDue, matching the mailing's key by name.
        /// </summary>
        public int NotifVactionDueCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EMail { get; set; }
        public bool IsSent { get; set; }
        public DateTime? SentDate { get; set; }
        public string Reason { get; set; }

        public virtual NotifVactionDue NotifVactionDue { get; set; }
        /// <summary>
        /// The other side of Employee.NotifVactionDueDetails, joined on EmployeeCode.
        /// </summary>
        public virtual Employee Employee { get; set; }
    }
}
