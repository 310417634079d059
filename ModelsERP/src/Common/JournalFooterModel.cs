/*
 * One line of a journal entry: its account, up to three cost centres, the debit and credit in the
 * line's currency with their equivalent amounts, and its line number.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.Common
{
    public class JournalFooterModel
    {
        public int AccountsChartCode { get; set; }
        public int CostCenterChartCode1 { get; set; }
        public int? CostCenterChartCode2 { get; set; }
        public int? CostCenterChartCode3 { get; set; }
        // The optional cost centres as the form's lists send them: 0 for none.
        public int NotNullCostCenterChartCode2 { get; set; }
        public int NotNullCostCenterChartCode3 { get; set; }
        public decimal? Credit { get; set; }
        public int CurrencyCode { get; set; }
        public decimal? Debit { get; set; }
        /// <summary>
        /// EqCredit and EqDebit are separate nullable amounts; nothing here computes them from
        /// Credit, Debit or CurrencyCode.
        /// </summary>
        public decimal? EqCredit { get; set; }
        public decimal? EqDebit { get; set; }
        public int LineNumber { get; set; }
    }
}
