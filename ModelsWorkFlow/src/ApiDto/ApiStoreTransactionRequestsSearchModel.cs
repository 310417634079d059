using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// A store user's signature on a store transaction request with the detail rows it applies to.
    /// </summary>
    public class ApiStoreTransactionRequestsSearchModel
    {
        public ApiMasterRequestsSignatureModel MasterRequestSigntaureDto { get; set; }
        public List<StoreTransactionRequestsDetailsModel> StoreTransactionRequestsDetailsDto { get; set; }
    }
}
