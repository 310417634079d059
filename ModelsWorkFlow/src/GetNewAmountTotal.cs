/*
 * Holds two totals, the effect amount and the new amount, each a nullable decimal with its
 * currency as text.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class GetNewAmountTotal
    {
        public decimal? totalEffectAmount { get; set; }
        public string totalEffectAmountCurrency { get; set; }
        public decimal? totalNewAmount { get; set; }
        public string totalNewAmountCurrency { get; set; }
    }
}
