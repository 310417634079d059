namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_StoreTransactionRequests
    {
        public int MasterRequestCode { get; set; }
        public virtual WF_Customer WF_Customer { get; set; } //#guess?object
        public virtual ICollection<WF_StoreTransactionRequestsDetails> WF_StoreTransactionRequestsDetails { get; set; }
        public int FromStoreCode { get; set; } //#guess
        public int StoreCode { get; set; } //#guess
    }
}
