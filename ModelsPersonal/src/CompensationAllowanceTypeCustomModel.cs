/*
 * A compensation allowance type with names, a factor and a balance factor each paired with a type
 * code, an allowance type, and whether its cost center can be edited.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class CompensationAllowanceTypeCustomModel
    {
        public int CompensationAllowanceTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public double? Factor { get; set; }
        public int FactorTypeCode { get; set; }
        public int AllowanceType { get; set; }
        public double? BalanceFactor { get; set; }
        public int? BalanceFactorTypeCode { get; set; }
        public bool CanEditCostCenter { get; set; }
    }
}
