using System.Collections.Generic;
using Models.Personal;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// What the mail and push notifications after a signature of a disclaimer request of a resignation or a vacation need, gathered while the
    /// signatures are saved and sent once they are committed.
    /// </summary>
    public class DisclaimerSendMailThread
    {
        public ResignationRequestModel resignationRequestModel { get; set; }
        public CombinedVacationsRequestModel vacationRequestModel { get; set; }
        public DisclaimerRequestSignatureModel RequestSignatureModel { get; set; }
        public int NextUserId { get; set; }
        public long NextSignId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureLink { get; set; }
    }
}
