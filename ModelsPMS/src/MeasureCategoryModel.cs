/*
 * Holds a nullable category code plus EntryStartDate and EntryEndDate, which are DateTime.MinValue
 * when unset.
 */
using System;
using System.Collections.Generic;

namespace Models.PMS
{
    public class MeasureCategoryModel
    {
        public int? MeasureCategoryCode { get; set; }
        public DateTime EntryStartDate { get; set; }
        public DateTime EntryEndDate { get; set; }
    }
}
