namespace Models.WorkFlow
{
    /// <summary>
    /// The user types of a track step, as UserTypes.
    /// </summary>
    public enum TrackUserTypes
    {
        Employee = UserTypes.Employee
    }
}
