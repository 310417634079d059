/*
 * Maps the Employees table for the notification services. It holds an employee's names, e-mail,
 * section, status, currency, birth and hiring dates and vacation-calculation code. It also holds
 * the collection of NotifVactionDueDetail rows linked to the employee.
 */
namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// The employee columns the notification screens read (Active 1 and 3 are working employees,
    /// EmployeeType 0 permanent and 1 casual).
    /// </summary>
    [Table("Employees")]
    public partial class Employee
    {
        public Employee()
        {
            // The collection starts empty, so detail rows can be added to a new Employee without a
            // null check.
            this.NotifVactionDueDetails = new HashSet<NotifVactionDueDetail>();
        }

        /// <summary>
        /// The inserting code supplies EmployeeCode, since the database does not generate it.
        /// </summary>
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ShortName { get; set; }
        public string ShortNameAr { get; set; }
        public string EMail { get; set; }
        public string SectionCode { get; set; }
        public byte? Active { get; set; }
        public byte? EmployeeType { get; set; }
        public byte CurrencyCode { get; set; }
        public DateTime? BirthDate { get; set; }
        public DateTime? HiringDate { get; set; }
        public int? VacationCalcCode { get; set; }

        public virtual ICollection<NotifVactionDueDetail> NotifVactionDueDetails { get; set; }
    }
}
