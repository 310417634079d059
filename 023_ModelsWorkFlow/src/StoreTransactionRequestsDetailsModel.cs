using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class StoreTransactionRequestsDetailsModel
    {
        public int ItemCode { get; set; } //#guess
        public decimal Quantity { get; set; }
        public decimal? QuantitySupplied { get; set; }
        public int StoreTransactionRequestDetailCode { get; set; } //#guess
        public string ItemName { get; set; } //#guess
    }
}
