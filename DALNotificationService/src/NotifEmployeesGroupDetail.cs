/*
 * Maps one membership row, which ties an employee code to the group it belongs to.
 */
namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// An employee of a group.
    /// </summary>
    [Table("NotifEmployeesGroupDetail")]
    public partial class NotifEmployeesGroupDetail
    {
        [Key]
        public int NotifEmployeesGroupDetailId { get; set; }
        /// <summary>
        /// The foreign key to the group. Its name ("Employee" rather than "Employees") does not
        /// match the group's key, so NotificationEntities maps it by hand.
        /// </summary>
        public int NotifEmployeeGroupId { get; set; }
        public int EmployeeCode { get; set; }

        public virtual NotifEmployeesGroup NotifEmployeesGroup { get; set; }
    }
}
