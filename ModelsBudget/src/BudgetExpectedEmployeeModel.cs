/*
 * Data holder with a nullable code, a nullable months count and the shared audit record.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class BudgetExpectedEmployeeModel
    {
        public int? BudgetExpectedEmployeeCode { get; set; }
        public int? MonthsCount { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
