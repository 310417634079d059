using System.Collections.Generic;
using Models.Personal;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// What the mail and push notifications after a signature of a resignation request, and the disclaimer it may start need, gathered while the
    /// signatures are saved and sent once they are committed.
    /// </summary>
    public class ResignationSendMailThread
    {
        public ResignationRequestModel ResignationRequest { get; set; }
        public ResignationRequestSignatureModel RequestSignatureModel { get; set; }
        public int NextUserId { get; set; }
        public int NextSignId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureLink { get; set; }
        public List<EmployeeModel> DisclaimerMailingList { get; set; }
        public List<int> UserIdzForDisclaimer { get; set; }
        public string DisclaimerSignatureLink { get; set; }
    }
}
