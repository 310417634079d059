namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The Approved value of a signature row as the signature screens post it; None (Select) is a row
    /// left without a choice.
    /// </summary>
    public enum ApprovedStatus
    {
        None = 0,
        Select = None
    }
}
