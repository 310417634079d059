namespace Models.WorkFlow
{
    /// <summary>
    /// The RequestTypeCode of an overtime request: Employee is the request made for one employee.
    /// </summary>
    public enum OverTimeRequestTypeEnum
    {
        Employee = 1
    }
}
