namespace Models.WorkFlow
{
    /// <summary>
    /// The work-flow mapping values the storage helpers import statically; they use none of them yet.
    /// </summary>
    public static class WorkFlowMapping
    {
    }
}
