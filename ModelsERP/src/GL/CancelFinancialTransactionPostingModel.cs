using System;
using System.Collections.Generic;

namespace Models.ERP.GL
{
    /// <summary>
    /// The cancelling of a posting of cash transactions: the same record as FinancialTransactionPostingModel.
    /// </summary>
    public class CancelFinancialTransactionPostingModel
    {
        public int? CashTransactionTypeCode { get; set; }
        public DateTime? PostingDate { get; set; }
    }
}
