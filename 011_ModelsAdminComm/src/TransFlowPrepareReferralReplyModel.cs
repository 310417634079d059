namespace Models.AdminComm
{
    public class TransFlowPrepareReferralReplyModel
    {
        public bool IsPendingOnOneAuthority { get; set; }
        public bool CanReferralFromAC { get; set; }
    }
}
