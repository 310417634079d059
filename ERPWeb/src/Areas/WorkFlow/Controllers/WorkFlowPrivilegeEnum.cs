namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check WorkFlowPrivilegeEnum (from 41351).
    /// </summary>
    public enum WorkFlowPrivilegeEnum
    {
        SignOverTimeSymphonyRequest = 41351,
        SignOverTimeSymphonyRequestOnlyView = 41352,
        SignOverTimeSymphonyRequestAllWays = 41353,
    }
}
