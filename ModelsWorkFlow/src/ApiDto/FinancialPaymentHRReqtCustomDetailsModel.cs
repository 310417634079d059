using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The HR financial payment request a details page shows: the request, the payment types and the files of
    /// its earlier signatures.
    /// </summary>
    public class FinancialPaymentHRReqtCustomDetailsModel
    {
        public ApiMasterRequestsModel RequestDetails { get; set; }
        public List<FinancialPaymentTypeModel> FinancialPaymentTypes { get; set; }
        public List<MasterRequestsSignatureFileModel> PreviousMasterRequestsSignatureFiles { get; set; }
    }
}
