using System;
using System.Collections.Generic;
using Models.Personal;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The salary advance request a signer opens: the request with its signatures and track, its employee, the
    /// advance's follow-up, the files of earlier signatures and whether a comment is needed on refusal or approval.
    /// </summary>
    public class PrepareForSalaryAdvanceSignatureSaveModel
    {
        public ApiMasterRequestsModel MasterRequest { get; set; }
        public EmployeeModel EmployeeInfoNavigations { get; set; }
        public bool SignatureRefusedCommentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public FollowRequestSalaryAdvanceModel FollowRequestSalaryAdvance { get; set; }
        public List<MasterRequestsSignatureFileModel> MasterRequestsSignatureFiles { get; set; }
    }
}
