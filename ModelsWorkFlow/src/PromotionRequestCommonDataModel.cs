/*
 * Holds three text values for a promotion request: salary item detail, basis and condition
 * category.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PromotionRequestCommonDataModel
    {
        public string SalaryItemDetail { get; set; }
        public string Basis { get; set; }
        public string ConditionCategory { get; set; }
    }
}
