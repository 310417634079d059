namespace DAL.WorkFlow
{
    /// <summary>
    /// The Active flag of an employee or a user.
    /// </summary>
    public enum StatusType
    {
        Inactive = 0
    }
}
