using System.Collections.Generic;
using Models.Personal;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// What the mail and push notifications after a signature of a master request need, gathered while the
    /// signatures are saved and sent once they are committed.
    /// </summary>
    public class MasterRequestSendMailThread
    {
        public MasterRequestsModel MasterRequests { get; set; }
        public int NextUserId { get; set; }
        public int NextSignId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureLink { get; set; }
        public MasterRequestsSignatureModel MasterRequestsSignatureModel { get; set; }
    }
}
