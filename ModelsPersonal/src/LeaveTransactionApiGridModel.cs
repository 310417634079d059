/*
 * Holds a leave transaction row in which every field is nullable; each date is kept both as a
 * DateTime and as a Hijri string, and nothing here keeps the two in step.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class LeaveTransactionApiGridModel
    {
        public int? LeaveTransactionCode { get; set; }
        /// <summary>
        /// Serial and DaysCount are doubles, so they can hold fractional values.
        /// </summary>
        public double? Serial { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? FromDate { get; set; }
        public string FromDateHijri { get; set; }
        public DateTime? ToDate { get; set; }
        public double? DaysCount { get; set; }
        public string ToDateHijri { get; set; }
    }
}
