/*
 * Holds an optional time schedule type code and its serial string.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class TimeScheduleTypeModel
    {
        public int? TimeScheduleTypeCode { get; set; }
        public string Serial { get; set; }
    }
}
