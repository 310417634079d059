namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check SecurityPrivilegeEnum (from 41361).
    /// </summary>
    public enum SecurityPrivilegeEnum
    {
        HRSignatures_TaskForceRequest_View_TaskForceRequest = 41361,
        HRSignatures_TaskForceRequest_Add_TaskForceRequest = 41362,
        HRSignatures_TaskForceRequest_Edit_TaskForceRequest = 41363,
    }
}
