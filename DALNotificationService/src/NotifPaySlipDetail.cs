/*
 * Maps one employee row of a payslip mailing, with the address used, whether the mail was sent and
 * when, and a reason text.
 */
namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// An employee of a payslip mailing and the outcome of the mail.
    /// </summary>
    [Table("NotifPaySlipDetail")]
    public partial class NotifPaySlipDetail
    {
        [Key]
        public int NotifPaySlipDetailCode { get; set; }
        /// <summary>
        /// Foreign key to NotifPaySlip, matching the mailing's key by name.
        /// </summary>
        public int NotifPaySlipCode { get; set; }
        /// <summary>
        /// Links to Employee by its key name.
        /// </summary>
        public int EmployeeCode { get; set; }
        public string EMail { get; set; }
        /// <summary>
        /// Whether the mail went out; SentDate and Reason are nullable alongside it.
        /// </summary>
        public bool IsSent { get; set; }
        public DateTime? SentDate { get; set; }
        public string Reason { get; set; }

        public virtual NotifPaySlip NotifPaySlip { get; set; }
        public virtual Employee Employee { get; set; }
    }
}
