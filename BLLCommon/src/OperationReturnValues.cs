using BLL.Base;

namespace BLL.Common
{
    /// <summary>
    /// The values a repository leaves in OperationResult when it refuses to delete.
    /// </summary>
    public static class OperationReturnValues
    {
        public const int RelatedToOtherRecs = (int)OperationResult.ReferenceToChildRecords;
        public const int CannotDeleteDefaultGroup = -3;
    }
}
