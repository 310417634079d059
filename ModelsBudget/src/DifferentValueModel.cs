/*
 * A named decimal value tied to a budget item through BudgetItemCode.
 */
using System;
using System.Collections.Generic;

namespace Models.Budget
{
    public class DifferentValueModel
    {
        public int? DifferentValueCode { get; set; }
        /// <summary>
        /// Not initialised here, so it is null on a new instance.
        /// </summary>
        public global::Models.Base.CreateModifyModel Audit { get; set; }
        public int? BudgetItemCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public decimal? Value { get; set; }
    }
}
