namespace Models.WorkFlow
{
    /// <summary>
    /// User type ids of the track steps.
    /// </summary>
    public enum UserTypes
    {
        Employee = 1
    }
}
