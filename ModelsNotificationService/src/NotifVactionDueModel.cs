/*
 * Carries one vacation-balance mailing between screens and storage: its header, the targeting
 * choice in Status with section and group lists, and per-employee rows. Group codes appear twice,
 * as strings in ListGroupCode and as integers in GroupCodes, and employee rows can sit in either
 * LstEmployees or NotifVactionDueDetailModel.
 */
using System;
using System.Collections.Generic;

namespace Models.NotificationService
{
    /// <summary>
    /// A vacation-balance mailing: the year and period (and the period it is compared with) and whom
    /// it goes to, by section or by employee group.
    /// </summary>
    public class NotifVactionDueModel
    {
        public int? NotifVactionDueCode { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public byte ConPeriod { get; set; }
        public int? CreatedBy { get; set; }
        public string CreatedByName { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public string ModifiedByName { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string SectionCode { get; set; }
        /// <summary>
        /// Holds a NotificationSendingType value as a byte: 1 all sections, 2 chosen sections, 3
        /// groups.
        /// </summary>
        public byte? Status { get; set; }
        public bool Resend { get; set; }
        public bool PasswordProtection { get; set; }
        public byte? EmployeeType { get; set; }
        /// <summary>
        /// The lists start empty, so a new instance can be filled with Add at once; a caller can
        /// still set them to null.
        /// </summary>
        public List<string> ListSectionCode { get; set; } = new List<string>();
        public List<string> ListGroupCode { get; set; } = new List<string>();
        public List<int> GroupCodes { get; set; } = new List<int>();
        public List<NotifVactionDueDetailModel> LstEmployees { get; set; } = new List<NotifVactionDueDetailModel>();
        public List<NotifVactionDueDetailModel> NotifVactionDueDetailModel { get; set; } = new List<NotifVactionDueDetailModel>();
    }
}
