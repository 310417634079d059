namespace Models.Common
{
    public enum MobileNotificationTemplateCodes
    {
        CancelResignationRequest = 1,
        CompensationRequestCanceled = 2,
        CompensationRequestFinalSignatureNotification_Employee_Request_Done = 3,
        CompensationRequestFinalSignatureNotification_User_Approved = 4,
        CompensationRequestFinalSignatureNotification_User_Refused = 5,
        CompensationRequestToRespond = 6,
        FirstSignResignationRequest = 7,
        LoanWaitingApproval = 8,
        OverTimeFinalApprove = 9,
        OverTimeFinalReject = 10,
        OverTimeFinalRequestApproved = 11,
        FingerPrintRequestAdd = 12, // value not given by the first commit
        DocumentFullSignature = 13, // value not given by the first commit
        SignatureApproved = 14, // value not given by the first commit
        SignatureRefused = 15, // value not given by the first commit
        PromotionCompleteApproved = 16, // value not given by the first commit
        PromotionApprove = 17, // value not given by the first commit
        PromotionReject = 18, // value not given by the first commit
        ForwardApprovedResignationRequestFinalApproval = 19, // value not given by the first commit
        ForwardApprovedResignationRequestNormalApproval = 20, // value not given by the first commit
        ForwardApprovedResignationRequestRefused = 21, // value not given by the first commit
        NewDisclaimerPendingSignature = 22 // value not given by the first commit
    }
}
