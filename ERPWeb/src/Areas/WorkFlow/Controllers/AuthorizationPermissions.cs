namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the overtime signature screen: 3060 the list, 3061 one request, 3062 posting a signature.
    /// </summary>
    public enum AuthorizationPermissions
    {
        OverTimeRequestSignature = 3060,
        OverTimeRequestSignatureAdd = 3061,
        OverTimeRequestSignatureSave = 3062,
        OverTimeRequestSignatureBulkApproveSave = 41360 // value not given by the first commit
    }
}
