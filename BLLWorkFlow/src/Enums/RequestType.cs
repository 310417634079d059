namespace BLL.WorkFlow.Enums
{
    /// <summary>
    /// Request type ids of the request type table.
    /// </summary>
    public enum RequestType
    {
        ReimburshmentRequest = 62
    }
}
