/*
 * Carries the employee data the notification screens and mailings read: code, full and short names
 * in English and Arabic, e-mail, mobile, currency code, birth date and section code.
 */
using System;

namespace Models.NotificationService
{
    /// <summary>
    /// The employee fields the notification screens and mailings use.
    /// </summary>
    public class EmployeeModel
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ShortName { get; set; }
        public string ShortNameAr { get; set; }
        public string EMail { get; set; }
        public string Mobile { get; set; }
        public int CurrencyCode { get; set; }
        /// <summary>
        /// Nullable, so an employee may have no birth date; SectionCode below is a string while
        /// EmployeeCode is an int.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        public string SectionCode { get; set; }
    }
}
