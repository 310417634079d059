namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check WFSecurityPrivilegeIDs (from 41311).
    /// </summary>
    public static class WFSecurityPrivilegeIDs
    {
        public const int BonusSearch = 41311;
        public const int BonusAdd = 41312;
        public const int BonusEdit = 41313;
        public const int BonusDelete = 41314;
        public const int BonusReject = 41315;
        public const int ASC_ProvideWFAtAnyTime = 41316;
    }
}
