namespace BLL.Base
{
    /// <summary>
    /// Codes a repository leaves in its OperationResult besides the number of rows written. A
    /// value above Failed is a success; the refusals are negative.
    /// </summary>
    public enum OperationResult
    {
        Failed = 0,
        NoRowAffected = 0,
        ReferenceToChildRecords = -1,
        AlreadyUsed = -2
    }
}
