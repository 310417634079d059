using System;
using System.Collections.Generic;

namespace Models.Common
{
    /// <summary>
    /// A currency's rate against the default currency, from its date on (table ExchangeRate).
    /// </summary>
    public class ExchangeRateModel : global::Models.Base.IAuditModel
    {
        public byte CurrencyCode { get; set; }
        public string CurrencyName { get; set; }
        public double Rate { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ExchangeRateId { get; set; }
        public DateTime ModificationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime RateDate { get; set; }
    }
}
