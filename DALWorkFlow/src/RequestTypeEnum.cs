namespace DAL.WorkFlow
{
    /// <summary>
    /// Request type ids of the request type table.
    /// </summary>
    public enum RequestTypeEnum
    {
        NewHireRequest = 32
    }
}
