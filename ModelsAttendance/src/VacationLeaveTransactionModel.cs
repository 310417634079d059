/*
 * Settable properties with no logic; the dates, the day count and PYear are nullable, so any of
 * them may be absent.
 */
using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    /// <summary>
    /// One vacation the employee took (approved vacation transaction).
    /// </summary>
    public class VacationLeaveTransactionModel
    {
        public int EmployeeCode { get; set; }
        /// <summary>
        /// VacationCode is a byte, so codes run from 0 to 255.
        /// </summary>
        public byte VacationCode { get; set; }
        public string VacationName { get; set; }
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public int? DaysCount { get; set; }
        public int? PYear { get; set; }
    }
}
