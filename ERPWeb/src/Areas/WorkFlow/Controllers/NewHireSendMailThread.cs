using System.Collections.Generic;
using Models.Personal;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// What the mail and push notifications after a signature of a new-hire request need, gathered while the
    /// signatures are saved and sent once they are committed.
    /// </summary>
    public class NewHireSendMailThread
    {
        public NewHireRequestModel NewHireRequest { get; set; }
        public NewHireRequestSignatureModel RequestSignatureModel { get; set; }
        public int NextUserId { get; set; }
        public int NextSignId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureLink { get; set; }
    }
}
