namespace Models.WorkFlow.ClientRequestsDto
{
    /// <summary>
    /// The main type of a client request: the request itself or the request that cancels another.
    /// </summary>
    public enum MainTransactionTypeEnum : byte
    {
        Request = 0,
        Cancel = 1
    }
}
