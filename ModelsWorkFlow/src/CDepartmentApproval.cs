namespace Models.WorkFlow
{
    /// <summary>
    /// The DepartmentApproval of a request: none yet, or given after or before its track.
    /// </summary>
    public enum CDepartmentApproval
    {
        Non = 0, // value not given by the first commit
        AfterTrack = 1, // value not given by the first commit
        BeforeTrack = 2 // value not given by the first commit
    }
}
