namespace Models.AdminComm
{
    public class TransFlowPrepareReferralReplyModel
    {
    }
}
