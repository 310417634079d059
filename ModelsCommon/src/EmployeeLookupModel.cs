/*
 * An employee as a lookup entry: codes, names, photo path, organisation units, status fields and
 * chat counters.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EmployeeLookupModel
    {
        public string Arabic_Name { get; set; }
        /// <summary>
        /// This field is not nullable, so an employee with no chat holds DateTime's default
        /// (MinValue) unless it is set.
        /// </summary>
        public DateTime ChatLastMessageDate { get; set; }
        public int ChatUnreadMessagesCount { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeGuide { get; set; }
        public string ImagePath { get; set; }
        public byte LocationCode { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// A nullable bool, so a missing value stays null rather than becoming false.
        /// </summary>
        public bool? Sex { get; set; }
        public bool isFinancial { get; set; }
        public string DivisionCode { get; set; }
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public DateTime? ResignationDate { get; set; }
        public byte? Active { get; set; }
        public int? HrstatusCode { get; set; }
    }
}
