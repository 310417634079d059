namespace Models.WorkFlow
{
    /// <summary>
    /// The employee code passed when an employee is looked up by its user account alone.
    /// </summary>
    public enum AppUser
    {
        None = 0
    }
}
