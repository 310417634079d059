namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the air-ticket request signature screens (from 41501).
    /// </summary>
    public static class SecurityPrivilegeRes
    {
        public const int SignatureAirTicketRequest = 41501;
        public const int SignatureAirTicketRequestApprove = 41502;
        public const int SignatureAirTicketRequestOffer = 41503;
        public const int SignatureAirTicketRequestRecommend = 41504;
        public const int SignatureAirTicketRequestSelect = 41505;
    }
}
