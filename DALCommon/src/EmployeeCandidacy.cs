/*
 * Ties one employee, by EmployeeCode, to one section, by its code.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// An employee nominated for a section.
    /// </summary>
    public partial class EmployeeCandidacy
    {
        public int EmployeeCandidacyCode { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// A text code, matching the string Employee.SectionCode rather than a number.
        /// </summary>
        public string SectionCode { get; set; }
    }
}
