/*
 * Data holder for an actual cost type: a nullable code, Arabic and other names, and the shared
 * audit record.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class BudgetActualCostTypeModel
    {
        public int? BudgetActualCostTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
