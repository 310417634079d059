using System.Collections.Generic;
using Models.Personal;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// What the mail and push notifications after a signature of a compensation request for a day of rest, and the final approval it may start need, gathered while the
    /// signatures are saved and sent once they are committed.
    /// </summary>
    public class CompensationRequestForADayOfRestSendMailThread
    {
        public CompensationRequestForADayOfRestModel CompensationRequestForADayOfRest { get; set; }
        public CompensationRequestForADayOfRestSignatureModel RequestSignatureModel { get; set; }
        public int NextUserId { get; set; }
        public long NextSignId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureLink { get; set; }
        public bool CompensationforADayofRestFinalRequired { get; set; }
        public List<int> UserIdzForFinal { get; set; }
        public List<EmployeeModel> EmployeeMailingFinalList { get; set; }
        public string SignatureLinkFinal { get; set; }
    }
}
