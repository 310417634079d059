namespace ERPWeb.Areas.CommWorkFlow
{
    /// <summary>
    /// The decision of a signature on a request: not approved yet, approved or refused.
    /// </summary>
    public enum RequestSignatureTypes
    {
        NotApprovedYet = 0,
        Approved = 1,
        Refused = 2
    }
}
