/*
 * Holds one condition row of a new job request, keyed by master request, category and condition
 * codes, with a selection flag.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class NewJobRequestConditionModel
    {
        public bool IsSelected { get; set; }
        public int MasterRequestCode { get; set; }
        public int ConditionCategoryCode { get; set; }
        public int ConditionCode { get; set; }
        public string ConditionName { get; set; }
    }
}
