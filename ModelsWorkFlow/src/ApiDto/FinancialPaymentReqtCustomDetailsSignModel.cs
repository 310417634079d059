using System;
using System.Collections.Generic;
using Models.Personal;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The financial payment request a signer opens: the request, its employee, the files of earlier signatures and whether a comment is needed on refusal or approval.
    /// </summary>
    public class FinancialPaymentReqtCustomDetailsSignModel
    {
        public EmployeeModel EmployeeInfo { get; set; }
        public ApiMasterRequestsModel RequestDetails { get; set; }
        public List<MasterRequestsSignatureFileModel> PreviousMasterRequestsSignatureFiles { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
    }
}
