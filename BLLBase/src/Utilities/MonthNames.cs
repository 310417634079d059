using System.Globalization;

namespace BLL.Base.Utilities
{
    /// <summary>
    /// Names of the Gregorian months in Arabic and in English.
    /// </summary>
    public static class MonthNames
    {
        private static readonly string[] Arabic =
        {
            "يناير", "فبراير", "مارس", "أبريل", "مايو", "يونيو",
            "يوليو", "أغسطس", "سبتمبر", "أكتوبر", "نوفمبر", "ديسمبر"
        };

        /// <summary>
        /// The name of month 1 to 12.
        /// </summary>
        public static string Get(int month, bool arabic)
        {
            return arabic ? Arabic[month - 1] : CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month);
        }
    }
}
