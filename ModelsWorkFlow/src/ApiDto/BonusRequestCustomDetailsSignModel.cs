using System;
using System.Collections.Generic;
using Models.Personal;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The bonus request a signer opens: the request, its employee and whether a comment is needed on refusal or approval.
    /// </summary>
    public class BonusRequestCustomDetailsSignModel
    {
        public EmployeeModel EmployeeInfo { get; set; }
        public ApiMasterRequestsModel RequestDetails { get; set; }
        public bool SignatureRefusedCommentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
    }
}
