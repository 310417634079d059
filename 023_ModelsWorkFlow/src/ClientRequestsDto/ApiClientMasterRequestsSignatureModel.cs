using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ClientRequestsDto
{
    public class ApiClientMasterRequestsSignatureModel
    {
        public int Approved { get; set; }
        public int MasterRequestCode { get; set; }
        public int StepNumber { get; set; }
    }
}
