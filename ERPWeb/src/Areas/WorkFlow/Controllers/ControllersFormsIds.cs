namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of workflow screens checked by their form id.
    /// </summary>
    public enum ControllersFormsIds
    {
        FingerPrintRequestSignature = 41902 // value not given by the first commit
    }
}
