/*
 * Holds a header row for one period, year and section, with creation and modification audit
 * fields, together with a list of per-employee detail rows that each point back to the header
 * through CloseAttendanceCode.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal.AttendanceApi
{
    public class CloseAttendanceModel
    {
        public int? CloseAttendanceCode { get; set; }
        /// <summary>
        /// Byte limits the period to values from 0 through 255.
        /// </summary>
        public Byte Period { get; set; }
        public Int16 PYear { get; set; }
        public string SectionCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public List< CloseAttendanceDetailModel> CloseAttendanceDetail { get; set; }
    }
    public class CloseAttendanceDetailModel
    {
        public int? CloseAttendanceDetailCode { get; set; }
        public int CloseAttendanceCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime? CreationDate { get; set; }
    }
}
