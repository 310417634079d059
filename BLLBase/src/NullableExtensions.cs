namespace BLL.Base
{
    /// <summary>
    /// Text of nullable values for building report filters.
    /// </summary>
    public static class NullableExtensions
    {
        /// <summary>
        /// The value as text, or an empty string when there is none.
        /// </summary>
        public static string NullableToString(this int? value)
        {
            return value.HasValue ? value.Value.ToString() : string.Empty;
        }
    }
}
