/*
 * The store part of a master request: the target store, an optional source store and the item
 * lines asked for.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class StoreTransactionRequestsModel
    {
        public int MasterRequestCode { get; set; }
        public int? FromStoreCode { get; set; }
        public int StoreCode { get; set; }
        public List<StoreTransactionRequestsDetailsModel> StoreTransactionRequestsDetailsNavigation { get; set; }
    }
}
