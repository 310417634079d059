/*
 * Maps one vacation-balance mailing with two Period links and two SecurityUser links, whose
 * foreign keys NotificationEntities sets by hand. Period1 goes through Period, Period2 through
 * ConPeriod, SecurityUser through CreatedBy and SecurityUser1 through ModifiedBy. Both periods are
 * required, and none of the four links cascades a delete.
 */
namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A vacation-balance mailing: the year, its period and the period compared with (ConPeriod).
    /// </summary>
    [Table("NotifVactionDue")]
    public partial class NotifVactionDue
    {
        public NotifVactionDue()
        {
            // Starts as an empty set, so detail rows can be added to a new mailing directly.
            this.NotifVactionDueDetails = new HashSet<NotifVactionDueDetail>();
        }

        /// <summary>
        /// No DatabaseGenerated(None) here, so Entity Framework treats this key as generated by the
        /// database.
        /// </summary>
        [Key]
        public int NotifVactionDueCode { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public byte ConPeriod { get; set; }
        /// <summary>
        /// Nullable, matching the optional user links.
        /// </summary>
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string SectionCode { get; set; }
        public byte? Status { get; set; }

        public virtual Period Period1 { get; set; }
        public virtual Period Period2 { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
        public virtual SecurityUser SecurityUser1 { get; set; }
        public virtual ICollection<NotifVactionDueDetail> NotifVactionDueDetails { get; set; }
    }
}
