using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// What the mail and push notifications after a signature of a permission request need, gathered while the
    /// signatures are saved and sent once they are committed.
    /// </summary>
    public class PermissionSendMailThread
    {
        public PermissionRequestModel PermissionRequest { get; set; }
        public PermissionRequestSignatureModel RequestSignatureModel { get; set; }
        public int NextUserId { get; set; }
        public long NextSignId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureLink { get; set; }
    }
}
