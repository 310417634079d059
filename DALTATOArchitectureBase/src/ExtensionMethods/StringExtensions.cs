namespace DALTATOArchitectureBase.ExtensionMethods
{
    /// <summary>
    /// Text helpers for building names such as monthly table names.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The number held in the text, padded on the left with zeros to the given length:
        /// "3".ToString(2) gives "03", "12".ToString(2) stays "12".
        /// </summary>
        public static string ToString(this string value, int length)
        {
            return value.Trim().PadLeft(length, '0');
        }

        /// <summary>
        /// The date the text holds (day/month/year or year-month-day, with / or -), or null.
        /// </summary>
        public static System.DateTime? TryParseStringToDate(this string value)
        {
            System.DateTime date;
            if (!string.IsNullOrWhiteSpace(value)
                && System.DateTime.TryParseExact(value.Trim(), new[] { "dd/MM/yyyy", "d/M/yyyy", "dd-MM-yyyy", "d-M-yyyy", "yyyy-MM-dd", "yyyy/MM/dd", "yyyy-M-d", "yyyy/M/d" },
                    System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date))
            {
                return date;
            }
            return null;
        }
    }
}
