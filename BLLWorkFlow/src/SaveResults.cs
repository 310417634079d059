using BLL.Base;

namespace BLL.WorkFlow
{
    /// <summary>
    /// The result of a repository save as the older request screens compare it (OperationResult).
    /// </summary>
    public enum SaveResults
    {
        Failed = OperationResult.Failed
    }
}
