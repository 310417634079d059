namespace Models.BasicData
{
    /// <summary>
    /// Privilege ids of system-wide permissions.
    /// </summary>
    public enum SystemPrivileges
    {
        ApproveInWorkflow = 41954 // value not given by the first commit
    }
}
