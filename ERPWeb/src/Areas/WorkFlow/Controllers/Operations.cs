namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the combined vacation request signature screens.
    /// </summary>
    public enum Operations
    {
        CombineVacationRequestVerification = 41951, // value not given by the first commit
        CombineVacationRequestProcessSignature = 41952, // value not given by the first commit
        BridgeVacationSignature = 41953 // value not given by the first commit
    }
}
