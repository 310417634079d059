/*
 * An employee listed for an event, with name, section and a checked flag for selection.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EventEmployeeModel
    {
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string SectionCode { get; set; }
        public bool IsChecked { get; set; }
    }
}
