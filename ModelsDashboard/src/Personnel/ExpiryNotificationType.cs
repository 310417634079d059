namespace Models.Dashboard.Personnel
{
    /// <summary>
    /// The expiry notification charts: the documents that expired and the required documents that are missing.
    /// </summary>
    public enum ExpiryNotificationType
    {
        Expired = 1,
        Missed = 2
    }
}
