/*
 * An opening balance entry tied to a financial year, with its detail lines in
 * OpeningBalancesDetails. The list and Audit both start null.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class OpeningBalanceModel
    {
        public int? OpeningBalanceCode { get; set; }
        public DateTime? OpeningBalanceDate { get; set; }
        public FinancialYearModel FinancialYear { get; set; }
        public List<OpeningBalancesDetailModel> OpeningBalancesDetails { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
