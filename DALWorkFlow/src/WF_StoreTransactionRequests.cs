/*
 * Store transaction request under a MasterRequestCode, naming the customer, the FromStoreCode and
 * the StoreCode, and holding its detail lines.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_StoreTransactionRequests
    {
        public int CustomerCode { get; set; }
        /// <summary>
        /// Starts the detail set empty so lines can be added before saving.
        /// </summary>
        public WF_StoreTransactionRequests()
        {
            this.WF_StoreTransactionRequestsDetails = new HashSet<WF_StoreTransactionRequestsDetails>();
        }

        public int MasterRequestCode { get; set; }
        public virtual WF_Customer WF_Customer { get; set; }
        public virtual ICollection<WF_StoreTransactionRequestsDetails> WF_StoreTransactionRequestsDetails { get; set; }
        public int FromStoreCode { get; set; }
        public int StoreCode { get; set; }
    }
}
