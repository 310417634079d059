/*
 * A keeping entry of a new hire request: its type, value, count and description, a start date and
 * a selection flag.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class KeepingModel
    {
        public DateTime FromDate { get; set; }
        public bool IsSelected { get; set; }
        public int KeepingCount { get; set; }
        public string KeepingDeception { get; set; }
        public int KeepingTypeCode { get; set; }
        public string KeepingTypeName { get; set; }
        public string KeepingValue { get; set; }
        public int NewHireRequestCode { get; set; }
    }
}
