using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class StoreTransactionRequestsModel
    {
        public int FromStoreCode { get; set; }
        public int StoreCode { get; set; }
        public List<StoreTransactionRequestsDetailsModel> StoreTransactionRequestsDetailsNavigation { get; set; }
    }
}
