using System.Collections.Generic;
using Models.Personal;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// What the mail and push notifications after a signature of an overtime request, and the final approval it may start need, gathered while the
    /// signatures are saved and sent once they are committed.
    /// </summary>
    public class OverTimeSendMailThread
    {
        public OverTimeRequestModel OverTimeRequest { get; set; }
        public OverTimeRequestSignatureModel RequestSignatureModel { get; set; }
        public int NextUserId { get; set; }
        public long NextSignId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureLink { get; set; }
        public bool OverTimeFinalRequired { get; set; }
        public List<EmployeeModel> EmployeeMailingFinalList { get; set; }
        public List<int> UserIdzForFinal { get; set; }
        public string SignatureLinkFinal { get; set; }
    }
}
