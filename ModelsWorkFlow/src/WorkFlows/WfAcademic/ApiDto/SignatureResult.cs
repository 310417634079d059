namespace Models.WorkFlows.WfAcademic.ApiDto
{
    /// <summary>
    /// The decision of a signature on a postgraduate supervision request: no action yet, approved or rejected.
    /// </summary>
    public enum SignatureResult
    {
        NoAction = 0,
        Approved = 1,
        Reject = 2
    }
}
