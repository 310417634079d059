using System;
using System.Collections.Generic;

namespace Models.ERP.Common
{
    public class JournalFooterModel
    {
        public decimal? Credit { get; set; }
        public int CurrencyCode { get; set; }
        public decimal? Debit { get; set; }
        public decimal? EqCredit { get; set; }
        public decimal? EqDebit { get; set; }
        public int LineNumber { get; set; }
    }
}
