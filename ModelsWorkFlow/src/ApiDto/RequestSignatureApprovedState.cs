namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The Approved value of a posted signature row whose choice was left unselected.
    /// </summary>
    public enum RequestSignatureApprovedState
    {
        NoSelect = 0
    }
}
