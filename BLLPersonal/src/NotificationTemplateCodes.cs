namespace BLL.Personal
{
    /// <summary>
    /// The mobile notification templates a request screen sends (NotificationTemplateCode of FirebaseNotificationCommenModel).
    /// </summary>
    public enum NotificationTemplateCodes : short
    {
        SendRequestToEmployee = 1, // value not given by the first commit
        CancelRequestByEmployee = 2, // value not given by the first commit
        CombinedVacationsRequestApprovedEvent = 3, // value not given by the first commit
        CombinedVacationsRequestApprovedEventPhase = 4, // value not given by the first commit
        CombinedVacationsRequestRefusedEvent = 5, // value not given by the first commit
        RequestDepartmentApproveEvent = 6, // value not given by the first commit
        NotificationRefusedDepartment = 7, // value not given by the first commit
        DisclaimerEmployeeInfoApproved = 8, // value not given by the first commit
        DisclaimerRequestSignatureApproved = 9, // value not given by the first commit
        DisclaimerRequestSignatureRefused = 10, // value not given by the first commit
        Approved = 11, // value not given by the first commit
        NextUser = 12, // value not given by the first commit
        RefusedUser = 13 // value not given by the first commit
    }
}
