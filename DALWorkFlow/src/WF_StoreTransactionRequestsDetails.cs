/*
 * A detail line of a store transaction request under the same MasterRequestCode, with a nullable
 * QuantitySupplied.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_StoreTransactionRequestsDetails
    {
        public int MasterRequestCode { get; set; }
        public int StoreTransactionRequestDetailCode { get; set; }
        public Nullable<decimal> QuantitySupplied { get; set; }
    }
}
