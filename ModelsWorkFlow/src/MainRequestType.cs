namespace Models.WorkFlow
{
    /// <summary>
    /// The MainType of a master request: the request itself (an employee's or an organisational one),
    /// or the request that cancels another.
    /// </summary>
    public enum MainRequestType
    {
        Request = 0,
        Organizational = Request,
        Cancel = 1
    }
}
