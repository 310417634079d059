/*
 * A budget item category with English and Arabic names. Audit is created with each instance, so it
 * is non-null on a new one.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class BudgetItemCategoryModel
    {
        public int? BudgetItemCategoryCode { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; } = new global::Models.Base.CreateModifyModel();
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
