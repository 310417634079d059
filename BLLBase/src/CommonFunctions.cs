using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Web;
using BLL.Base.Constants;
using BLL.Base.Utilities;
using Dapper;
using Models.Base;

namespace BLL.Base
{
    /// <summary>
    /// Date, period and connection helpers shared by the business layers.
    /// </summary>
    public static class CommonFunctions
    {
        private static readonly string[] QuickSearchDateFormats =
        {
            "dd/MM/yyyy", "d/M/yyyy", "dd-MM-yyyy", "d-M-yyyy", "yyyy-MM-dd", "yyyy/MM/dd", "yyyy-M-d", "yyyy/M/d"
        };

        /// <summary>
        /// The connection of the current user's branch that holds attendance and payroll data:
        /// the branch's application database, or its payroll database when the branch's
        /// ConfigParameter ReadTimeAttandancePayRoll is true. Both come from the session the
        /// log-in filled.
        /// </summary>
        public static string GetConnectionStringByConfig()
        {
            var session = HttpContext.Current?.Session;
            var appConnection = Convert.ToString(session?["BranchAppConnection"]);
            var payrollConnection = Convert.ToString(session?["PayrollAppConnection"]);
            if (string.IsNullOrEmpty(appConnection) || string.IsNullOrEmpty(payrollConnection))
            {
                return appConnection;
            }
            using (var connection = new SqlConnection(appConnection))
            {
                var value = connection.Query<string>(
                    "select ConfigValue from ConfigParameter where ConfigKey = @ConfigKey",
                    new { ConfigKey = ConfigParameterKeys.ReadTimeAttandancePayRoll }).FirstOrDefault();
                bool readFromPayroll;
                return bool.TryParse(value, out readFromPayroll) && readFromPayroll ? payrollConnection : appConnection;
            }
        }

        /// <summary>
        /// The current user's branch (its application and payroll databases and Arabic name) and the
        /// user's name, taken on the request thread for a report built later on a background thread.
        /// </summary>
        public static DALTATOWeb.Helper.CrystalReportThreadModel GetCrystalReportThreadData()
        {
            var branch = DALTATOWeb.Helper.AppBranchProperties.SelectedBranch;
            return new DALTATOWeb.Helper.CrystalReportThreadModel
            {
                BranchNameAr = branch?.NameAr,
                UserName = DALTATOWeb.Helper.AppBranchProperties.CurrentUser?.Name,
                BranchServerName = branch?.ServerName,
                BranchDatabaseName = branch?.DatabaseName,
                PayrollServerName = branch?.PayrollServerName,
                PayrollDataBaseName = branch?.PayrollDataBaseName
            };
        }

        /// <summary>
        /// The quick-search text as a date when it is one (day/month/year or year-month-day),
        /// else null.
        /// </summary>
        public static DateTime? TryParseStringToDate(string text)
        {
            DateTime date;
            if (!string.IsNullOrWhiteSpace(text)
                && DateTime.TryParseExact(text.Trim(), QuickSearchDateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return null;
        }

        /// <summary>
        /// Year and month of a date in the branch's calendar: from the Hijri text (yyyy/MM/dd) when
        /// the branch works in Hijri and the text is given, from the date converted to Um Al-Qura
        /// when it is not, else from the Gregorian date.
        /// </summary>
        public static void GetYearMonthFromDate(bool isHijri, DateTime date, string dateHijri, out int year, out int month)
        {
            if (!isHijri)
            {
                year = date.Year;
                month = date.Month;
                return;
            }
            if (!string.IsNullOrWhiteSpace(dateHijri))
            {
                var parts = dateHijri.Split('/', '-');
                year = int.Parse(parts[0], CultureInfo.InvariantCulture);
                month = int.Parse(parts[1], CultureInfo.InvariantCulture);
                return;
            }
            var calendar = new UmAlQuraCalendar();
            year = calendar.GetYear(date);
            month = calendar.GetMonth(date);
        }

        /// <summary>
        /// The name of month 1 to 12 in the language given by its id (Languages).
        /// </summary>
        public static string GetMonthName(int month, int languageId)
        {
            return MonthNames.Get(month, languageId == (int)Languages.Arabic);
        }

        /// <summary>
        /// The number of days of month 1 to 12 of the current year; 13 is January of the next.
        /// </summary>
        public static int GetMonthDays(int month)
        {
            var year = DateTime.Today.Year + (month - 1) / 12;
            return DateTime.DaysInMonth(year, (month - 1) % 12 + 1);
        }

        /// <summary>
        /// The work period that holds the date. A period starts on day startDay of a month and
        /// ends the day before day startDay of the next month (with startDay 1 or less, the
        /// calendar month); a start day past the end of a month is that month's last day.
        /// Returns the first day of the period and gives its last day in toDate.
        /// </summary>
        public static DateTime GetFromToDateByPeriod(DateTime date, int startDay, out DateTime toDate)
        {
            var month = new DateTime(date.Year, date.Month, 1);
            var fromDate = PeriodStart(month, startDay);
            if (date.Date < fromDate)
            {
                fromDate = PeriodStart(month.AddMonths(-1), startDay);
            }
            toDate = PeriodStart(new DateTime(fromDate.Year, fromDate.Month, 1).AddMonths(1), startDay).AddDays(-1);
            return fromDate;
        }

        /// <summary>
        /// The work period of a month of a year: with startDay 1 or less, the calendar month;
        /// otherwise from day startDay of the month before to the day before day startDay of the
        /// month (with 21, March runs from 21 February to 20 March). Returns the first day and
        /// gives the last day in toDate.
        /// </summary>
        public static DateTime GetFromToDateByYearAndPeriod(int year, int period, int startDay, out DateTime toDate)
        {
            var month = new DateTime(year, period, 1);
            if (startDay <= 1)
            {
                toDate = month.AddMonths(1).AddDays(-1);
                return month;
            }
            toDate = PeriodStart(month, startDay).AddDays(-1);
            return PeriodStart(month.AddMonths(-1), startDay);
        }

        private static DateTime PeriodStart(DateTime firstOfMonth, int startDay)
        {
            var day = Math.Min(Math.Max(startDay, 1), DateTime.DaysInMonth(firstOfMonth.Year, firstOfMonth.Month));
            return new DateTime(firstOfMonth.Year, firstOfMonth.Month, day);
        }
    }
}
