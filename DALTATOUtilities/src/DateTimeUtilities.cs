using System;
using System.Globalization;

namespace DALTATO.Utilities
{
    public static class DateTimeUtilities
    {
        /// <summary>
        /// The Hijri date of the given day, shifted by hijriDateDifference days, as "yyyy/MM/dd"
        /// (for example "1445/09/05"). The time of day is ignored.
        /// </summary>
        public static string ConvertDateToHijri(DateTime dateTime, int hijriDateDifference = 0)
        {
            var date = dateTime.Date.AddDays(hijriDateDifference);
            var calendar = new HijriCalendar();
            return string.Format(CultureInfo.InvariantCulture, "{0:0000}/{1:00}/{2:00}",
                calendar.GetYear(date), calendar.GetMonth(date), calendar.GetDayOfMonth(date));
        }
    }
}
