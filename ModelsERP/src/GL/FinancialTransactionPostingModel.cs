/*
 * Which type of cash transaction to post, and on what date; both values are nullable.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    public class FinancialTransactionPostingModel
    {
        public int? CashTransactionTypeCode { get; set; }
        public DateTime? PostingDate { get; set; }
    }
}
