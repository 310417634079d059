namespace DALTATO.Firebase.Models
{
    /// <summary>
    /// The values of the timing list that only some notification kinds offer.
    /// </summary>
    public enum LookupEmailTimingCode
    {
        EmailTiminingOnPrevisouState = 1,
        EmailTimingRegularEmail = 2
    }
}
