namespace BLL.WorkFlow
{
    /// <summary>
    /// The MainType of a master request: Pending is a new (normal) request, not a cancellation.
    /// </summary>
    public enum RequestMainStatustype : byte
    {
        Pending = 0 // value not given by the first commit
    }
}
