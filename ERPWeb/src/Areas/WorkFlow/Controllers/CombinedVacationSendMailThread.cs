using System.Collections.Generic;
using Models.Personal;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// What the mail and push notifications after a signature of a vacation request, and the disclaimer it may start need, gathered while the
    /// signatures are saved and sent once they are committed.
    /// </summary>
    public class CombinedVacationSendMailThread
    {
        public CombinedVacationsRequestModel VacationRequest { get; set; }
        public CombinedVacationsRequestSignatureModel RequestSignatureModel { get; set; }
        public int NextUserId { get; set; }
        public long NextSignId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureLink { get; set; }
        public string NextUserSignatureLink { get; set; }
        public List<EmployeeModel> DisclaimerMailingList { get; set; }
        public List<int> UserIdzForDisclaimer { get; set; }
        public List<int> UserIdZAfterTrack { get; set; }
        public string DisclaimerSignatureLink { get; set; }
    }
}
