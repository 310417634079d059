using System;
using System.Collections.Generic;
using Models.Personal;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The reimbursement request a signer opens: the request, its employee, the fee types and whether a comment is
    /// needed on refusal or approval.
    /// </summary>
    public class ReimbursementReqtCustomDetailsSignModel
    {
        public EmployeeModel EmployeeInfo { get; set; }
        public ApiMasterRequestsModel RequestDetails { get; set; }
        public List<TypeResidencyFeesModel> TypeResidencyFees { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
    }
}
