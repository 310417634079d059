namespace Models.Core
{
    /// <summary>
    /// Privilege ids of the request actions that check Permissions.
    /// </summary>
    public enum Permissions
    {
        RequestCancel = 46004 // value not given by the first commit
    }
}
