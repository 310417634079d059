/*
 * Holds one record per employee code as settable properties; MDT and MyDate may be null, while
 * AddDate may not.
 */
using System;
using System.Collections.Generic;

namespace Models.Attendance
{
    public class TimeCheckInOutPureDataModel
    {
        public int EmployeeCode { get; set; }
        public string AddBy { get; set; }
        public DateTime? MDT { get; set; }
        public DateTime? MyDate { get; set; }
        public DateTime AddDate { get; set; }
    }
}
