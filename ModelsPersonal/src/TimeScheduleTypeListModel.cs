/*
 * Links a nullable time schedule type code to up to two day-off numbers, each of which is
 * nullable.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class TimeScheduleTypeListModel
    {
        public int? TimeScheduleTypeCode { get; set; }
        public int? DayoffNumber1 { get; set; }
        public int? DayoffNumber2 { get; set; }
    }
}
