namespace BLL.Base.Constants
{
    /// <summary>
    /// Keys of the ConfigParameter table read by the base layer.
    /// </summary>
    public static class ConfigParameterKeys
    {
        /// <summary>
        /// "true" when attendance and payroll figures are read from the branch's payroll database
        /// rather than from its application database.
        /// </summary>
        public const string ReadTimeAttandancePayRoll = "ReadTimeAttandancePayRoll";
    }
}
