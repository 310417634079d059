namespace Models.Common
{
    /// <summary>
    /// Codes of the mobile notification templates of a new request and of its cancellation.
    /// </summary>
    public enum FirebaseCodes
    {
        FirebaseNotificationRequest = 23, // value not given by the first commit
        FirebaseNotificationRequestCancel = 24 // value not given by the first commit
    }
}
