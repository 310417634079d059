/*
 * Describes one shift type: its codes, names and colour, start and end times kept as strings, a
 * time type code and a nullable count of working hours.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ShiftTypeModel
    {
        public int ShiftCode { get; set; }
        public int? ShiftTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string ShiftColor { get; set; }
        public string ShiftTimeFrom { get; set; }
        public string ShiftTimeTo { get; set; }
        public int ShiftTimeTypeCode { get; set; }
        public double? WorkingHours { get; set; }
    }
}
