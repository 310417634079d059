using System;
using System.Collections.Generic;

namespace Models.Personal.AttendanceApi
{
    public class ShiftTypeModel
    {
        public int ShiftCode { get; set; }
        public int ShiftTimeTypeCode { get; set; }
        public decimal WorkingHours { get; set; }
        public int? ShiftTypeCode { get; set; }
        public string ShiftTimeTo { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string ShiftTimeFrom { get; set; }
        public string ShiftColor { get; set; }
    }
}
