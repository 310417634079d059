/*
 * Data holder for a day rate's nullable code and its text serial.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class DayRateModel
    {
        public int? DayRateCode { get; set; }
        public string Serial { get; set; }
    }
}
