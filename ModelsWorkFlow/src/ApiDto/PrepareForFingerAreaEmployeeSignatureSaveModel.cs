using System;
using System.Collections.Generic;
using Models.Personal;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The finger area request a signer opens: the request with its signatures and track, its employee and whether a comment is needed on refusal or approval.
    /// </summary>
    public class PrepareForFingerAreaEmployeeSignatureSaveModel
    {
        public ApiMasterRequestsModel MasterRequest { get; set; }
        public EmployeeModel EmployeeInfoNavigations { get; set; }
        public bool SignatureRefusedCommentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
    }
}
