/*
 * Data holder for a condition: its own code, a DifferentValueCode like the one on
 * DifferentValueModel, and audit data.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class DifferentValueConditionModel
    {
        public int? DifferentValueConditionCode { get; set; }
        public int? DifferentValueCode { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
