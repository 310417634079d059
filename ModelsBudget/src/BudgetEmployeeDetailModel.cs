/*
 * Data holder carrying only the shared create/modify audit record.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class BudgetEmployeeDetailModel
    {
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
