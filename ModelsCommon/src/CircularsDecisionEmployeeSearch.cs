/*
 * Filter of employees for a circular or decision: by one location and by lists of department,
 * division, level, location, position and section codes. Level and location codes are nullable
 * bytes; the other codes are strings.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CircularsDecisionEmployeeSearch
    {
        public int? CircularsDecisionCode { get; set; }
        public List<string> DepartmentCodeList { get; set; }
        public List<string> DivisionCodeList { get; set; }
        public List<byte?> LevelCodeList { get; set; }
        public byte? LocationCode { get; set; }
        public List<byte?> LocationCodeList { get; set; }
        public List<string> PositionCodeList { get; set; }
        public List<string> SectionCodeList { get; set; }
    }
}
