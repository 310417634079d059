/*
 * Notification kinds numbered 1 to 10. They cover transaction replies and creation, penalty
 * signatures, access rejection, request completion and next steps.
 */
namespace Models.Common
{
    public enum NotificationType
    {
        AddReplyOnTransaction = 1,
        CreationTransaction = 2,
        CreationTransactionEnquiry = 3,
        HasTransactionReply = 4,
        PenaltyRequestSignatureApproved = 5,
        PenaltyRequestSignatureLast = 6,
        PenaltyRequestSignatureRefused = 7,
        RequestAccessReject = 8,
        RequestGlobalComplete = 9,
        RequestNextStep = 10
    }
}
