namespace DAL.Base
{
    /// <summary>
    /// Result codes a repository leaves in OperationResult: Success, or why a delete was refused
    /// (the row is still used by a track, or by an employee's signed track).
    /// </summary>
    public enum OperationsResults
    {
        Success = 1,
        ForeignKeyReference = -1,
        FkReferenceDelete = -2
    }
}
