using System;
using System.Globalization;
using Models.Base.Resources;

namespace ERPWeb.Helper
{
    /// <summary>
    /// Date conversions used by the screens. Hijri dates travel as "yyyy/MM/dd" text, the layout
    /// CommonHelper.GetHijriYear/Month/Day slice, and week days are numbered from Saturday (1) to
    /// Friday (7), the numbering the day-off and week-day lookups store.
    /// </summary>
    public static class DateUtilities
    {
        private static readonly System.Globalization.HijriCalendar Hijri = new System.Globalization.HijriCalendar();

        /// <summary>
        /// The Hijri date of the day, shifted by hijriDateDifference days, as "yyyy/MM/dd".
        /// Example: 2024-03-15 gives "1445/09/05".
        /// </summary>
        public static string ConvertDateToHijri(this DateTime dateTime, int hijriDateDifference = 0)
        {
            var date = dateTime.Date.AddDays(hijriDateDifference);
            return string.Format(CultureInfo.InvariantCulture, "{0:0000}/{1:00}/{2:00}",
                Hijri.GetYear(date), Hijri.GetMonth(date), Hijri.GetDayOfMonth(date));
        }

        /// <summary>
        /// The Hijri date of the day in the given format (DateOnly: as ConvertDateToHijri gives it).
        /// </summary>
        public static string ConvertDateToHijri(this DateTime dateTime, GregorianHijriFormatsEnum format)
        {
            return ConvertDateToHijri(dateTime);
        }

        /// <summary>
        /// The Hijri date of the day taken from the given source, as ConvertDateToHijri gives it.
        /// </summary>
        public static string ConvertDateToHijri(this DateTime dateTime, DateSource source)
        {
            return ConvertDateToHijri(dateTime);
        }

        /// <summary>
        /// The Hijri date of the day for the given language, as ConvertDateToHijri gives it.
        /// </summary>
        public static string ConvertDateToHijri(this DateTime dateTime, Lang language)
        {
            return ConvertDateToHijri(dateTime);
        }

        /// <summary>
        /// The day written in the given calendar as "yyyy/MM/dd" (Hijri as ConvertDateToHijri gives it).
        /// </summary>
        public static string ConvertDateToHijri(this DateTime dateTime, DALTATO.Dapper.Constant.DateType dateType)
        {
            return dateType == DALTATO.Dapper.Constant.DateType.Hijri ? ConvertDateToHijri(dateTime) : dateTime.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a "yyyy/MM/dd" Hijri date (any separator) and gives the Gregorian day as
        /// "MM/dd/yyyy", which the browser's Date parses.
        /// </summary>
        public static string ConvertDateToGregorianJS(string hijriDate)
        {
            var date = Hijri.ToDateTime(Convert.ToInt32(hijriDate.Substring(0, 4)), Convert.ToInt32(hijriDate.Substring(5, 2)),
                Convert.ToInt32(hijriDate.Substring(8, 2)), 0, 0, 0, 0);
            return date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Saturday is 1, Sunday 2, ... Friday 7.
        /// </summary>
        public static int GetDayOfWeek(DayOfWeek dayOfWeek)
        {
            return ((int)dayOfWeek + 1) % 7 + 1;
        }

        public static int GetDayOfWeek(DateTime date)
        {
            return GetDayOfWeek(date.DayOfWeek);
        }

        /// <summary>
        /// The name of the week day of the given Gregorian day, in the current language.
        /// </summary>
        public static string GetDayOfWeekName(int year, int month, int day, bool isShortName)
        {
            switch (new DateTime(year, month, day).DayOfWeek)
            {
                case DayOfWeek.Saturday: return isShortName ? CommonRes.DayOfWeekShortNameSaturday : CommonRes.DayOfWeekNameSaturday;
                case DayOfWeek.Sunday: return isShortName ? CommonRes.DayOfWeekShortNameSunday : CommonRes.DayOfWeekNameSunday;
                case DayOfWeek.Monday: return isShortName ? CommonRes.DayOfWeekShortNameMonday : CommonRes.DayOfWeekNameMonday;
                case DayOfWeek.Tuesday: return isShortName ? CommonRes.DayOfWeekShortNameTuesday : CommonRes.DayOfWeekNameTuesday;
                case DayOfWeek.Wednesday: return isShortName ? CommonRes.DayOfWeekShortNameWednesday : CommonRes.DayOfWeekNameWednesday;
                case DayOfWeek.Thursday: return isShortName ? CommonRes.DayOfWeekShortNameThursday : CommonRes.DayOfWeekNameThursday;
                default: return isShortName ? CommonRes.DayOfWeekShortNameFriday : CommonRes.DayOfWeekNameFriday;
            }
        }
    }
}
