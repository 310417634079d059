using System.Collections.Generic;
using Models.Personal;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// What the mail and push notifications after a signature of the final approval of a compensation request for a day of rest need, gathered while the
    /// signatures are saved and sent once they are committed.
    /// </summary>
    public class CompensationRequestFinalDayRestSendMailThread
    {
        public CompensationRequestForADayOfRestModel CompensationRequestForADayOfRest { get; set; }
        public CompensationRequestFinalDayRestSignatureModel RequestSignatureModel { get; set; }
        public int NextUserId { get; set; }
        public long NextSignId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureLink { get; set; }
    }
}
