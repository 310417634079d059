namespace DALTATO.Integration.Interface
{
    /// <summary>
    /// Email template codes of the sponsor signature steps.
    /// </summary>
    public enum EmailTitle
    {
        RequestInSignatureProcessaApp = 139,
        ApprovedSponserSignatureProcess = 140,
        RejectedSponserSignatureProcess = 141
    }
}
