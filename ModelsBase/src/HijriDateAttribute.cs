using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Models.Base
{
    /// <summary>
    /// Checks that a text holds a Hijri date written "yyyy/MM/dd" (or with "-"), and that the day
    /// exists in that Hijri month. An empty value passes; Required decides whether one is needed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public class HijriDateAttribute : ValidationAttribute
    {
        private static readonly Regex Format = new Regex(@"^(\d{4})[/-](\d{2})[/-](\d{2})$");

        public override bool IsValid(object value)
        {
            var text = value as string;
            if (string.IsNullOrWhiteSpace(text))
            {
                return true;
            }

            var match = Format.Match(text.Trim());
            if (!match.Success)
            {
                return false;
            }

            int year = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            int month = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
            int day = int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
            var calendar = new HijriCalendar();
            if (year < calendar.GetYear(calendar.MinSupportedDateTime) || year > calendar.GetYear(calendar.MaxSupportedDateTime)
                || month < 1 || month > calendar.GetMonthsInYear(year))
            {
                return false;
            }

            return day >= 1 && day <= calendar.GetDaysInMonth(year, month);
        }
    }
}
