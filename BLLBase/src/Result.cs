namespace BLL.Base
{
    /// <summary>
    /// Values a repository leaves in its OperationResult: a failed save, or a successful one.
    /// </summary>
    public static class Result
    {
        public const int Failed = 0;
        public const int Successfull = 1;
    }
}
