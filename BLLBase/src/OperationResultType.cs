namespace BLL.Base
{
    /// <summary>
    /// The OperationResult codes as whole numbers, for comparing with a repository's
    /// OperationResult: NoChanges is a save that wrote no row.
    /// </summary>
    public static class OperationResultType
    {
        public const int NoChanges = (int)OperationResult.NoRowAffected;
    }
}
