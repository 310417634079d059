namespace ERPWeb.Areas.WorkFlow
{
    /// <summary>
    /// Request type ids of the request type table that the personal screens send requests of
    /// (the same ids as Models.Base.RequestType).
    /// </summary>
    public enum RequestTypes
    {
        DelegationRequest = (int)global::Models.Base.RequestType.EmployeeDelegationRequest
    }
}
