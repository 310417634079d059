using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// What the mail and push notifications after a signature of a penalty request need, gathered while the
    /// signatures are saved and sent once they are committed.
    /// </summary>
    public class PenaltySendMailThread
    {
        public PenaltyRequestModel penaltyRequest { get; set; }
        public PenaltyRequestSignatureModel RequestSignatureModel { get; set; }
        public int NextUserId { get; set; }
        public int NextSignId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureLink { get; set; }
    }
}
