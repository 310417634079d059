using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class TimeScheduleTypeListModel
    {
        public int? TimeScheduleTypeCode { get; set; }
        public string DayoffNumber1 { get; set; }
        public string DayoffNumber2 { get; set; }
    }
}
