using System.Globalization;

namespace DALTATO.Utilities.ExtensionMethods
{
    public static class StringExtensions
    {
        /// <summary>
        /// string.Format with the string as the format: "{0} days".FormatWith(3) gives "3 days".
        /// </summary>
        public static string FormatWith(this string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }
}
