/*
 * Maps the NotifPaySlip table. Each row is one payslip mailing for a year, period and calculation
 * number, with a section code, status, creator and last change, and it holds the employee rows it
 * mails to.
 */
namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A payslip mailing of a salary month.
    /// </summary>
    [Table("NotifPaySlip")]
    public partial class NotifPaySlip
    {
        public NotifPaySlip()
        {
            this.NotifPaySlipDetails = new HashSet<NotifPaySlipDetail>();
        }

        /// <summary>
        /// No DatabaseGenerated(None) here, unlike Employee, so Entity Framework treats this key as
        /// generated by the database.
        /// </summary>
        [Key]
        public int NotifPaySlipCode { get; set; }
        public short PYear { get; set; }
        /// <summary>
        /// The foreign key of Month, set in NotificationEntities because the names differ; a month
        /// is required.
        /// </summary>
        public byte Period { get; set; }
        public byte CalculateNumber { get; set; }
        /// <summary>
        /// Optional links to SecurityUser through CreatedByUser and ModifiedByUser, and deleting a
        /// user does not cascade to mailings.
        /// </summary>
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string SectionCode { get; set; }
        public byte? Status { get; set; }

        public virtual Period Month { get; set; }
        public virtual SecurityUser CreatedByUser { get; set; }
        public virtual SecurityUser ModifiedByUser { get; set; }
        public virtual ICollection<NotifPaySlipDetail> NotifPaySlipDetails { get; set; }
    }
}
