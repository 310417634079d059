namespace Models.WorkFlow
{
    /// <summary>
    /// The HelpdeskStatusCode of a helpdesk request past its work: solved by support, or closed.
    /// </summary>
    public enum HelpdeskStatusEnum
    {
        Resolved = 3,
        Closed = 4
    }
}
