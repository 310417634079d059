namespace DAL.WorkFlow
{
    /// <summary>
    /// Categories of the request types (WF_RequestType.CategoryCode).
    /// </summary>
    public enum RequestTypeCategory
    {
        Normal = 1
    }
}
