namespace Models.Common
{
    /// <summary>
    /// Push notification templates of the disclaimer signatures (the NotificationTemplateCode of a
    /// FirebaseNotificationCommenModel).
    /// </summary>
    public enum FirebaseNotificationTemplateType
    {
        DisclaimerRequestApproved = 101, // value not given by the first commit
        DisclaimerRequestRefused = 102, // value not given by the first commit
        DisclaimerRequestRejected = 103 // value not given by the first commit
    }
}
