/*
 * Pairs an error message with the employee id, held as a string, and with the date and minutes of
 * one overtime row.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestEmployeeErrorModel
    {
        public string EmployeeId { get; set; }
        public string ErrorMsg { get; set; }
        public DateTime? RequestDate { get; set; }
        public double MinutesCount { get; set; }
    }
}
