/*
 * One line of an opening balance, linked back through OpeningBalanceCode. It names an account
 * category entry and a cost centre, with descriptions in both languages and nullable debit and
 * credit amounts.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class OpeningBalancesDetailModel
    {
        public int? OpeningBalancesDetailCode { get; set; }
        public int? OpeningBalanceCode { get; set; }
        public int? AccountsChartCategoryDataCode { get; set; }
        public int? CostCenterChartCode { get; set; }
        public string DescriptionAr { get; set; }
        public string DescriptionEn { get; set; }
        public decimal? Debit { get; set; }
        public decimal? Credit { get; set; }
    }
}
