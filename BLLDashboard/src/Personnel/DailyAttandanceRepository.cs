/*
 * Builds chart data and drill-down lists from monthly attendance tables. Both methods first pick a
 * table named TimeAttend plus the year and a two-digit month, taken from the search's from-date.
 * That month is shifted forward by one when the date falls on or after the configured period start
 * day. GetDailyAttandance groups that table's rows by vacation code into pie slices with a share,
 * a color and a label. GetDailyAttandanceEmployees returns the employee rows behind one code,
 * which matches a slice's FieldCode.
 */
using BLL.Base;
using BLL.Common;
using Dapper;
using Models.Base;
using Models.Dashboard;
using Models.Dashboard.Personnel;
using Models.Dashboard.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Personnel
{
    public class DailyAttandanceRepository : BaseRepository
    {
        public DailyAttandanceRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {

        }

        public List<ChartModel> GetDailyAttandance(DailyAttandanceSearch search)
        {
            // WFStartPeriodTransaction holds the day of the month on which a period begins;
            // Convert.ToInt32 throws if the stored text is not a whole number.
            int startDayPeriod = Convert.ToInt32(new ConfigParameterRepository(ConnectionString, this.LanguageId).GetById("WFStartPeriodTransaction").ConfigValue);
            DateTime tableDate = search.FromAttandanceDate;
            // A period that starts mid-month is filed under the following month. With a start day
            // of 26, a from-date on the 27th of month 3 moves to month 4. With a start day of 1 no
            // date moves. AddMonths carries month 12 into month 1 of the next year.
            if (tableDate.Day >= startDayPeriod && startDayPeriod != 1)
            {
                tableDate = tableDate.AddMonths(1);
            }
            // Only this one table is read, chosen by the from-date alone; the to-date only filters
            // rows inside it.
            string tableName = "TimeAttend" + tableDate.Year.ToString() + tableDate.Month.ToString("00");

            List<ChartModel> model = new List<ChartModel>();
            // The query opens its connection from CommonFunctions.GetConnectionStringByConfig,
            // while the config lookup above uses the constructor's connection string.
            using (IDbConnection connection = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine("SELECT");
                sql.AppendLine("tim.VacationCode,");
                sql.AppendLine("count(tim.VacationCode) as CountOfEmployeeAttendance,");
                sql.AppendLine("VacationType.Abbreviation,");
                sql.AppendLine("VacationType.Name,");
                sql.AppendLine("VacationType.Arabic_Name,");
                sql.AppendLine("MYColor");
                sql.AppendLine("FROM " + tableName + " as tim");
                // The left join keeps rows whose vacation code has no VacationType row; their type
                // columns come back null and they still form a group.
                sql.AppendLine("left join [dbo].[VacationType] on VacationType.VacationCode=tim.VacationCode");
                sql.AppendLine("inner join Employees emp on emp.EmployeeCode=tim.EmployeeCode");
                sql.AppendLine("where tim.Date  >= @fromDate and tim.Date  <= @toDate");
                // @empCodes and @vacationTypes are comma-separated code lists expanded by
                // dbo.f_split. A null @vacationTypes or @levelCode turns that filter off, and the
                // level filter keeps employees at or below the given code.
                sql.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sql.AppendLine(" and(@vacationTypes is null or tim.VacationCode IN(SELECT val FROM dbo.f_split(@vacationTypes, ',')))");
                sql.AppendLine("and(@levelCode is null or emp.LevelCode <= @levelCode)");

                sql.AppendLine("group by tim.VacationCode,VacationType.Abbreviation,VacationType.Name,VacationType.Arabic_Name,MYColor");
                sql.AppendLine("order by tim.VacationCode");

                var result = connection.Query<DailyAttandanceModel>(sql.ToString(), new
                {
                    fromDate = search.FromAttandanceDate,
                    toDate = search.ToAttandanceDate,
                    vacationTypes = search.VacationTypeCodes,
                    sectionCodes = search.SectionCodes,
                    levelCode = search.CareerLevelCode,
                    empCodes = search.EmployeeCodes

                }).ToList();

                // The sum of all group counts is the denominator of each slice's share; for counts
                // 30 and 10 the values become 0.75 and 0.25.
                double total = result.Sum(r => (double)r.CountOfEmployeeAttendance);
                foreach (var item in result)
                {
                    // MYColor packs red in the low byte, green in the middle byte and blue in the
                    // high byte. For 65535: blue = 0, green = 255 and red = 255, giving hex
                    // FFFF00. Color.FromArgb throws when a part falls outside 0 to 255, and the
                    // alpha of 0 plays no part because only R, G and B are formatted.
                    double numberOfColor = item.MYColor;
                    int blue = (int)(numberOfColor / (256 * 256));
                    int green = (int)((numberOfColor - blue * 256 * 256) / 256);
                    int red = (int)(numberOfColor - blue * 256 * 256 - green * 256);
                    var decimalColor = Color.FromArgb(0, red, green, blue);
                    var hexColor = decimalColor.R.ToString("X2") + decimalColor.G.ToString("X2") + decimalColor.B.ToString("X2");


                    // Vacation code 0 is the attendance slice: it gets a fixed color, the code P
                    // and the resource label MsgAttandance. Other codes use their stored color,
                    // their abbreviation, and the Arabic or English name chosen by LanguageId.
                    // Every label has the form name, underscore, code.
                    model.Add(new ChartModel
                    {
                        FieldCode = (int)item.VacationCode,
                        count = item.CountOfEmployeeAttendance,
                        value = Math.Round((double)item.CountOfEmployeeAttendance / (double)total, 2),
                        color = item.VacationCode == 0 ? "#348dc9" : "#" + hexColor,
                        categoryCode = item.VacationCode == 0 ? "P" : item.Abbreviation,
                        category = (item.VacationCode == 0 ? DashboardRes.MsgAttandance : LanguageId == Languages.Arabic ? item.Arabic_Name : item.Name) + "_" + (item.VacationCode == 0 ? "P" : item.Abbreviation)
                    });

                }
            }

            return model;
        }




        /// <summary>
        /// Lists the employees whose row in the chosen table has exactly the search's VacationCode
        /// within the date range, so one slice can be drilled into. The table is chosen as in
        /// GetDailyAttandance.
        /// </summary>
        public List<EmployeeDashboardModel> GetDailyAttandanceEmployees(DailyAttandanceSearch search)
        {
            int startDayPeriod = Convert.ToInt32(new ConfigParameterRepository(ConnectionString, this.LanguageId).GetById("WFStartPeriodTransaction").ConfigValue);
            DateTime tableDate = search.FromAttandanceDate;
            if (tableDate.Day >= startDayPeriod && startDayPeriod != 1)
            {
                tableDate = tableDate.AddMonths(1);
            }
            string tableName = "TimeAttend" + tableDate.Year.ToString() + tableDate.Month.ToString("00");
            // This query uses the constructor's connection string.
            using (IDbConnection connection = new SqlConnection(ConnectionString))
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine("Select");
                sql.AppendLine("emp.EmployeeCode, emp.Name, emp.Arabic_Name,tim.Date as AttandanceDate,");
                // A @langCode of 1 selects the Arabic section name.
                sql.AppendLine("case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end as SectionName,");
                sql.AppendLine("AcTimeIn, AcTimeOut");
                sql.AppendLine("FROM " + tableName + " as tim");
                sql.AppendLine("inner join Employees emp on emp.EmployeeCode=tim.EmployeeCode");
                sql.AppendLine("inner join Sections Sec on emp.SectionCode=Sec.SectionCode");
                sql.AppendLine("where  tim.Date  >= @fromDate and tim.Date  <= @toDate and tim.VacationCode=@vacationCode");
                // Unlike the chart query, a null @empCodes here disables the employee filter. The
                // inner join to Sections drops employees with no matching section.
                sql.AppendLine(" and (@empCodes is null or emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sql.AppendLine("and(@levelCode is null or emp.LevelCode <= @levelCode)");

                var data = connection.Query<EmployeeDashboardModel>(sql.ToString(),
                    new
                    {
                        langCode = (int)LanguageId,
                        fromDate = search.FromAttandanceDate,
                        toDate = search.ToAttandanceDate,
                        vacationCode = search.VacationCode,
                        empCodes = search.EmployeeCodes,
                        levelCode = search.CareerLevelCode,
                        sectionCodes = search.SectionCodes
                    }).ToList();
                return data;
            }
        }
    }
}
