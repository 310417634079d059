namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_StoreTransactionRequestsDetails
    {
        public int StoreTransactionRequestDetailCode { get; set; } //#guess
        public decimal? QuantitySupplied { get; set; }
    }
}
