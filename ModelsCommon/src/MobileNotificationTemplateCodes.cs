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
        OverTimeFinalRequestApproved = 11
    }
}
