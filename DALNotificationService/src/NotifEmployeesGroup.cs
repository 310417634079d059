/*
 * Maps the NotifEmployeesGroup table. Each row is a named group with one mail address and an
 * optional employee type, and it holds the employee rows that belong to it.
 */
namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A group of employees with one mailbox.
    /// </summary>
    [Table("NotifEmployeesGroup")]
    public partial class NotifEmployeesGroup
    {
        public NotifEmployeesGroup()
        {
            // Starts as an empty set, so members can be added to a new group directly.
            this.NotifEmployeesGroupDetails = new HashSet<NotifEmployeesGroupDetail>();
        }

        [Key]
        public int NotifEmployeesGroupId { get; set; }
        public string GroupName { get; set; }
        public string GroupArabic_Name { get; set; }
        public string EMail { get; set; }
        public byte? EmployeeType { get; set; }

        /// <summary>
        /// Linked in NotificationEntities through each detail's NotifEmployeeGroupId.
        /// </summary>
        public virtual ICollection<NotifEmployeesGroupDetail> NotifEmployeesGroupDetails { get; set; }
    }
}
