using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ClientRequestsDto
{
    public class ApiClientMasterRequestsModel
    {
        public int MasterRequestCode { get; set; }
        public string WfMasterRequestsFiles { get; set; }
        public int CreatedBy { get; set; }
        public bool HaveAnyApproval { get; set; }
        public int? FromBranchCode { get; set; }
        public int RequestTypeCode { get; set; }
        public string TaskForceRequestNavigations { get; set; }
        public byte MainType { get; set; }
        public string TransferRequestNavigations { get; set; }
    }
}
