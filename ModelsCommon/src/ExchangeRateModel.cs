using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ExchangeRateModel
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ExchangeRateId { get; set; }
        public DateTime ModificationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime RateDate { get; set; }
    }
}
