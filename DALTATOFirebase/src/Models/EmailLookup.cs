namespace DALTATO.Firebase.Models
{
    /// <summary>
    /// The notification look-up lists (NotificationLookup.LookupCode).
    /// </summary>
    public enum EmailLookup
    {
        EmailTimingType = 1,
        DurationType = 2
    }
}
