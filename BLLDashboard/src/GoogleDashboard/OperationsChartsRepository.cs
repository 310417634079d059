/*
 * Builds read-only SQL queries for an operations dashboard and runs them through DapperDataLayer,
 * using the connection string from CommonFunctions.GetConnectionStringByConfig. Nearly every query
 * joins Employees to Location and keeps only sites with Closed = 0. A locationCode of 0 means all
 * sites, and any other value limits the query to that one site. Methods that return a DataTable
 * feed charts with category, count or month rows, and the int methods return single counts.
 * GetHrPrecentage and GetTurnover divide the results of two of those counts, and the only state
 * the methods share is LanguageId, which picks Arabic or English names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DAL.Base45;
using BLL.Base;
using Models.WorkFlow;
using Dapper;
using Models.Base;

namespace BLL.Dashboard.GoogleDashboard
{
    /// <summary>
    /// Each method builds its own SQL text and opens its own query, so the methods share no cached
    /// data and may be called in any order.
    /// </summary>
    public class OperationsChartsRepository : BaseRepository
    {
        /// <summary>
        /// Both values go to BaseRepository, which supplies LanguageId. The queries below take
        /// their connection string from CommonFunctions.GetConnectionStringByConfig, not from the
        /// connectionString argument.
        /// </summary>
        public OperationsChartsRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {

        }

        /// <summary>
        /// Returns one row per open location that has at least one matching employee. The inner
        /// join drops locations with no such staff, so they do not appear as zero.
        /// </summary>
        public DataTable GetEmployeesCountByLocation(DateTime monthStartDate, DateTime monthEndDate)
        {
            StringBuilder query = new StringBuilder();
            // Try_Cast turns the numeric code into text so it can be joined to the name with '|'.
            // The caller can split category on '|' to get the code and the label, for example
            // "3|Head Office".
            query.AppendLine("SELECT Try_Cast(loc.LocationCode  AS varchar(max))  + '|' + ");
            // @langCode is bound from LanguageId in dbParameters below. The value 1 selects
            // Arabic_Name, and any other value selects Name.
            query.AppendLine("case when @langCode = 1 then loc.Arabic_Name else loc.Name end as category, Count(emp.EmployeeCode) as count ");
            query.AppendLine("from [dbo].Location loc ");
            query.AppendLine("Inner Join [dbo].[Employees] emp on emp.LocationCode = loc.LocationCode ");
            // This is the headcount rule that the count methods in this class share: active staff
            // hired on or before the last day of the month. The date is written into the SQL as a
            // yyyy-MM-dd literal.
            query.AppendLine($"where loc.Closed = 0 AND (emp.Active=1 AND HiringDate<='{monthEndDate:yyyy-MM-dd}') ");
            query.AppendLine("group by loc.LocationCode, loc.Arabic_Name, loc.Name ");

            var dbParameters = new Dictionary<string, object>
            {
                { "langCode", (int)LanguageId }
            };

            return DapperDataLayer.QueryDataTable(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), dbParameters);
        }

        /// <summary>
        /// Groups by the raw Sex value, and only Sex = 1 is labelled as male. Any other value is
        /// labelled female, so Sex 0 and Sex 2 would come back as two separate rows with the same
        /// female label.
        /// </summary>
        public DataTable GetMaleFemaleCount(byte locationCode, DateTime monthStartDate, DateTime monthEndDate)
        {
            StringBuilder query = new StringBuilder();

            query.AppendLine("SELECT CASE WHEN @langCode = 1 then CASE WHEN Sex=1 THEN N'ذكور' ELSE N'إناث' END ELSE CASE WHEN Sex=1 THEN 'Males' ELSE 'Females' END END AS category, Count(emp.EmployeeCode) as count ");
            query.AppendLine("from [dbo].[Employees] emp  ");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode ");
            query.AppendLine($"where loc.Closed = 0 AND (emp.Active=1 AND HiringDate<='{monthEndDate:yyyy-MM-dd}') ");
            // locationCode is a byte, so 0 is the only value that means every open location.
            if (locationCode > 0)
            {
                query.AppendLine($" AND emp.LocationCode={locationCode} ");
            }
            query.AppendLine("group by Sex ");

            var dbParameters = new Dictionary<string, object>
            {
                { "langCode", (int)LanguageId }
            };

            return DapperDataLayer.QueryDataTable(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), dbParameters);
        }

        /// <summary>
        /// Requires both the division and the employee's location to be open. category is
        /// "DivisionCode|name", in the same form as the location chart.
        /// </summary>
        public DataTable GetEmployeesCountByDivision(byte locationCode, DateTime monthStartDate, DateTime monthEndDate)
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT src.DivisionCode + '|' + case when @langCode = 1 then src.Arabic_Name else src.Name end as category, Count(emp.EmployeeCode) as count ");
            query.AppendLine("from [dbo].[Divisions] src ");
            query.AppendLine("Inner Join [dbo].[Employees] emp on emp.DivisionCode = src.DivisionCode ");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode ");
            query.AppendLine($"where  loc.Closed = 0 AND src.Closed = 0  AND (emp.Active=1 AND HiringDate<='{monthEndDate:yyyy-MM-dd}') ");
            if (locationCode > 0)
            {
                query.AppendLine($" AND emp.LocationCode={locationCode} ");
            }
            query.AppendLine("group by src.DivisionCode, src.Arabic_Name, src.Name ");

            var dbParameters = new Dictionary<string, object>
            {
                { "langCode", (int)LanguageId }
            };

            return DapperDataLayer.QueryDataTable(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), dbParameters);
        }

        /// <summary>
        /// Counts hires and resignations per location with SUM(CASE ...) over every employee of an
        /// open site, whatever their Active flag. A site that has employees but no events in the
        /// range still appears, with zeros.
        /// </summary>
        public DataTable GetNewHireAndResignationPerLocation(byte locationCode, DateTime monthStartDate, DateTime monthEndDate)
        {
            // The name column is chosen in C# rather than through @langCode, because the same
            // column must appear in both SELECT and GROUP BY. Rows are grouped by name, so two
            // sites that share a name merge into one row.
            string locationNameFldName = LanguageId == Languages.Arabic ? "Arabic_Name" : "Name";

            StringBuilder query = new StringBuilder();
            query.AppendLine($"SELECT loc.{locationNameFldName} AS LocationName");
            // BETWEEN includes both ends, so events on monthStartDate and on monthEndDate both
            // count.
            query.AppendLine($", SUM(CASE WHEN HiringDate BETWEEN '{monthStartDate:yyyy-MM-dd}' AND '{monthEndDate:yyyy-MM-dd}' THEN 1 ELSE 0 END) as NewHire");
            query.AppendLine($", SUM(CASE WHEN ResignationDate BETWEEN '{monthStartDate:yyyy-MM-dd}' AND '{monthEndDate:yyyy-MM-dd}' THEN 1 ELSE 0 END) as Resignation");
            query.AppendLine("from [dbo].[Employees] emp ");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode ");
            query.AppendLine("WHERE loc.Closed = 0  ");
            if (locationCode > 0)
            {
                query.AppendLine($" AND loc.LocationCode={locationCode}");
            }
            query.AppendLine($" GROUP BY loc.{locationNameFldName}");

            return DapperDataLayer.QueryDataTable(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        /// <summary>
        /// Gets the periods of the year from dbo.GetYearMonthsRanges(year, day), counts hires and
        /// resignations in each period, and joins the two counts on PYear and Period.
        /// </summary>
        public DataTable GetNewHireAndResignationPerMonth(byte locationCode, int year, int day)
        {
            StringBuilder query = new StringBuilder();

            // STR pads the year to ten characters and the right('00'+...) part zero-pads the
            // period. Example: PYear 2024, Period 3 gives "      2024-03". The width is the same
            // on every row, so ordering by this text follows the period.
            query.AppendLine("SELECT str(HireData.PYear)+'-'+right('00'+ltrim(str(HireData.Period)),2) AS YearMonth, HireCount, ISNULL(ResignationCount,0) AS ResignationCount  FROM ( ");
            query.AppendLine("SELECT HM.PYear, HM.Period, COUNT(emp.EmployeeCode) HireCount FROM [dbo].[Employees] emp  ");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode  ");
            // The RIGHT JOIN to the month ranges keeps periods with no hires. The site filters sit
            // in its ON clause, so those null rows survive and count as zero.
            query.AppendLine($"Right JOIN (SELECT * FROM dbo.GetYearMonthsRanges ({year},{day}))AS HM ON emp.HiringDate BETWEEN HM.MonthStartDate AND HM.MonthEndDate ");
            query.AppendLine(
                    "AND loc.Closed = 0 " +
                    (locationCode > 0 ? $"AND emp.LocationCode={locationCode}" : "") +
                    $" WHERE HM.PYear={year} "
            );    
            query.AppendLine("GROUP BY HM.PYear, HM.Period ");
            // The LEFT JOIN keeps every period of the hire counts, with zero resignations when
            // none are found.
            query.AppendLine(") AS HireData LEFT JOIN ( ");
            // The Closed filter here sits in WHERE, not in ON, so the null rows that the RIGHT
            // JOIN adds for periods with no resignations are dropped. COUNT(*) therefore counts
            // only real resignations. Periods missing from this side become 0 through the ISNULL
            // in the outer SELECT.
            query.AppendLine("SELECT RM.PYear, RM.Period, COUNT(*) ResignationCount FROM [dbo].[Employees] emp  ");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode  ");
            query.AppendLine($"Right JOIN (SELECT * FROM dbo.GetYearMonthsRanges ({year},{day}))AS RM ON emp.ResignationDate BETWEEN RM.MonthStartDate AND RM.MonthEndDate ");
            query.AppendLine(
                    "WHERE loc.Closed = 0 " +
                    (locationCode > 0 ? $"AND emp.LocationCode={locationCode}" : "") +
                    $" AND RM.PYear={year} "
            );
            query.AppendLine("GROUP BY RM.PYear, RM.Period ");
            query.AppendLine(") AS ResignationData ON HireData.PYear=ResignationData.PYear AND HireData.Period=ResignationData.Period ");
            query.AppendLine("ORDER BY str(HireData.PYear)+'-'+right('00'+ltrim(str(HireData.Period)),2) ");

            return DapperDataLayer.QueryDataTable(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        /// <summary>
        /// Returns twelve rows for monthStartDate's year, one per month, each with the ratio
        /// resignations / (headcount − hires). monthStartDate.Day is the cut-off day that decides
        /// which month an event belongs to.
        /// </summary>
        public DataTable GetTurnOverPerMonth(byte locationCode, DateTime monthStartDate)
        {
            StringBuilder query = new StringBuilder();
            // dbo.f_split turns this list into rows with the column val. Because the other parts
            // are LEFT JOINed to it, every month appears even when it has no data.
            string months = "1,2,3,4,5,6,7,8,9,10,11,12";

            // Multiplying by 1.00 makes the division decimal, and a missing count is treated as 0.
            // Example: 3 resignations, headcount 53 and 3 hires give 3 / (53 − 3) = 0.06.
            query.AppendLine($"SELECT '{monthStartDate.Year}'+'-'+right('00'+ltrim(str(Months.mnth)),2) AS YearMonth, ISNULL(ResignationCount,0)*1.00/((ISNULL(HeadCount,0)*1.00)-(ISNULL(HireCount,0)*1.00)) TurnOverRate FROM ");
            query.AppendLine("(SELECT val AS mnth FROM dbo.f_split('" + months + "', ',')) Months ");
            query.AppendLine("LEFT JOIN ");
            query.AppendLine("(SELECT HireYear, HireMonth, COUNT(HireMonth) AS HireCount FROM ");
            // With a cut-off day above 1, a hire on or after that day counts toward the next month,
            // and a December hire on or after that day counts toward January of the next year.
            // Example: with day 21, a hire on 25 March falls in month 4, while one on 10 March
            // stays in month 3. With day 1 the month is the calendar month.
            query.AppendLine($"(SELECT CASE WHEN {monthStartDate.Day}>1 AND Day(HiringDate)>={monthStartDate.Day} AND Month(HiringDate)=12 THEN Year(HiringDate)+1 ELSE Year(HiringDate) END as HireYear ");
            query.AppendLine($",CASE WHEN {monthStartDate.Day}>1 AND Day(HiringDate)>={monthStartDate.Day} THEN (CASE WHEN Month(HiringDate)=12 THEN 1 ELSE Month(HiringDate)+1 END) ELSE Month(HiringDate) END as HireMonth ");
            query.AppendLine("from [dbo].[Employees] emp ");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode ");
            // The year filter is applied after the shift. A hire on 25 December of the previous
            // year with day 21 therefore counts toward month 1 of this year. Only employees with
            // Active = 1 are counted as hires.
            query.AppendLine("WHERE loc.Closed = 0 AND emp.Active=1 " + (locationCode > 0 ? $" AND emp.LocationCode={locationCode}" : "") + $") AS HiringData WHERE HireYear={monthStartDate.Year} GROUP BY HireYear, HireMonth) AS HT ON Months.mnth=HT.HireMonth ");
            query.AppendLine("LEFT JOIN ");
            query.AppendLine("(SELECT ResignationYear, ResignationMonth, COUNT(ResignationMonth) AS ResignationCount FROM ");
            // Resignations are moved into periods by the same cut-off rule as hires.
            query.AppendLine($"(SELECT CASE WHEN {monthStartDate.Day}>1 AND Day(ResignationDate)>={monthStartDate.Day} AND Month(ResignationDate)=12 THEN Year(ResignationDate)+1 ELSE Year(ResignationDate) END as ResignationYear ");
            query.AppendLine($",CASE WHEN {monthStartDate.Day}>1 AND Day(ResignationDate)>={monthStartDate.Day} THEN (CASE WHEN Month(ResignationDate)=12 THEN 1 ELSE Month(ResignationDate)+1 END) ELSE Month(ResignationDate) END as ResignationMonth ");
            query.AppendLine("from [dbo].[Employees] emp ");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode ");
            // Only employees with Active = 0 are counted as resignations.
            query.AppendLine("WHERE loc.Closed = 0 AND emp.Active=0 " + (locationCode > 0 ? $" AND emp.LocationCode={locationCode}" : "") + $") AS ResignationData WHERE ResignationYear={monthStartDate.Year} GROUP BY ResignationYear, ResignationMonth) AS RT ON Months.mnth=RT.ResignationMonth ");
            query.AppendLine("LEFT JOIN ");
            // The headcount for month m is every active employee hired up to the day before the
            // next period starts, plus every inactive employee who resigned within the period,
            // the same periods the hires and resignations are put into. Example: year 2024, day
            // 21, m 3 gives the period 2024-02-21 to 2024-03-20; day 1 gives the calendar month.
            // This subquery joins no Location, so closed sites are not left out, unlike the other
            // two parts.
            string periodShift = monthStartDate.Day > 1 ? "-1" : "";
            query.AppendLine(
                    $"(SELECT val AS HCMonth,(SELECT COUNT(*) FROM [dbo].[Employees] WHERE ((Active=1 AND HiringDate<=DATEADD(DAY,-1,DATEADD(MONTH,CAST(val AS int){periodShift},DATEFROMPARTS({monthStartDate.Year}, 1, {monthStartDate.Day})))) " +
                    $"OR (Active=0 AND ResignationDate BETWEEN DATEADD(MONTH,CAST(val AS int)-1{periodShift},DATEFROMPARTS({monthStartDate.Year}, 1, {monthStartDate.Day})) AND DATEADD(DAY,-1,DATEADD(MONTH,CAST(val AS int){periodShift},DATEFROMPARTS({monthStartDate.Year}, 1, {monthStartDate.Day}))))) " +
                    (locationCode > 0 ? $" AND LocationCode={locationCode}" : "") + $") AS HeadCount FROM dbo.f_split('" + months + "', ','))AS HC ON Months.mnth=HC.HCMonth "
            );
            // The year is fixed within the query, so this ordering sorts by the two-digit month.
            query.AppendLine($"ORDER BY '{monthStartDate.Year}'+'-'+right('00'+ltrim(str(Months.mnth)),2) ");

            return DapperDataLayer.QueryDataTable(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        /// <summary>
        /// Get HeadCount Related Data
        /// </summary>
        public int GetHeadcount(byte locationCode, DateTime monthStartDate, DateTime monthEndDate, bool? isMale = null)
        {
            StringBuilder query = new StringBuilder();
            // With isMale null, no Sex filter is added. true filters on Sex = 1 and false filters
            // on Sex = 0, so false does not count other Sex values that GetMaleFemaleCount labels
            // as female.
            int _isMale = isMale == true ? 1 : 0;

            query.AppendLine("SELECT Count(emp.EmployeeCode) as count ");
            query.AppendLine("from [dbo].[Employees] emp ");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode ");
            query.AppendLine($"WHERE loc.Closed = 0 AND (emp.Active=1 AND HiringDate<='{monthEndDate:yyyy-MM-dd}') ");
            if (locationCode > 0)
            {
                query.AppendLine($" AND emp.LocationCode={locationCode} ");
            }
            if (isMale.HasValue)
            {
                query.AppendLine($" AND Sex={_isMale} ");
            }
            return DapperDataLayer.ExecuteScalar<int>(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        /// <summary>
        /// Uses the same headcount rule as GetHeadcount, limited to staff whose position has HRTeam
        /// = 1. The inner join also drops employees whose PositionCode matches no Positions row.
        /// </summary>
        public int GetHrCount(byte locationCode, DateTime monthStartDate, DateTime monthEndDate)
        {
            StringBuilder query = new StringBuilder();

            query.AppendLine("SELECT Count(emp.EmployeeCode) as count ");
            query.AppendLine("from [dbo].[Employees] emp ");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode ");
            query.AppendLine("Inner Join [dbo].Positions pos on emp.PositionCode = pos.PositionCode AND pos.HRTeam=1");
            query.AppendLine($"WHERE loc.Closed = 0 AND (emp.Active=1 AND HiringDate<='{monthEndDate:yyyy-MM-dd}') ");
            if (locationCode > 0)
            {
                query.AppendLine($" AND emp.LocationCode={locationCode} ");
            }
            return DapperDataLayer.ExecuteScalar<int>(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        public double GetHrPrecentage(byte locationCode, DateTime monthStartDate, DateTime monthEndDate)
        {
            // Runs two separate queries with the same filters and divides them as doubles.
            // Example: 4 HR staff out of 80 gives 0.05. A headcount of 0 gives Infinity, or NaN
            // when the HR count is also 0, and no exception is thrown.
            return (double)GetHrCount(locationCode, monthStartDate, monthEndDate) / (double)GetHeadcount(locationCode, monthStartDate, monthEndDate);
        }

        /// <summary>
        /// Get OpenningCount
        /// </summary>
        public int GetOpenningCount(byte locationCode, DateTime monthStartDate)
        {
            // Counts by dates alone and ignores the Active flag, unlike GetHeadcount. This gives
            // the opening figure that GetTurnover uses as its denominator.
            StringBuilder query = new StringBuilder();

            query.AppendLine("SELECT Count(emp.EmployeeCode) as count ");
            query.AppendLine("from [dbo].[Employees] emp ");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode ");
            // The opening count is staff hired before the month began whose resignation date is on
            // or after that date. Rows with a NULL ResignationDate are still employed and are
            // counted.
            query.AppendLine($"WHERE loc.Closed = 0 AND HiringDate<'{monthStartDate:yyyy-MM-dd}' AND (ResignationDate IS NULL OR ResignationDate>='{monthStartDate:yyyy-MM-dd}') ");
            if (locationCode > 0)
            {
                query.AppendLine($" AND emp.LocationCode={locationCode} ");
            }
            return DapperDataLayer.ExecuteScalar<int>(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        /// <summary>
        /// Counts everyone hired within the inclusive range, whether or not they have resigned
        /// since.
        /// </summary>
        public int GetNewHire(byte locationCode, DateTime monthStartDate, DateTime monthEndDate)
        {
            StringBuilder query = new StringBuilder();

            query.AppendLine("SELECT Count(emp.EmployeeCode) as count");
            query.AppendLine("from [dbo].[Employees] emp");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode ");
            query.AppendLine($"WHERE loc.Closed = 0 AND (HiringDate BETWEEN '{monthStartDate:yyyy-MM-dd}' AND '{monthEndDate:yyyy-MM-dd}') ");
            if (locationCode > 0)
            {
                // Filtering on loc.LocationCode gives the same rows as filtering on
                // emp.LocationCode, because of the join condition.
                query.AppendLine($" AND loc.LocationCode={locationCode}");
            }
            return DapperDataLayer.ExecuteScalar<int>(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        /// <summary>
        /// Counts employees whose ResignationDate falls within the inclusive range, whatever their
        /// Active flag. A NULL ResignationDate never satisfies BETWEEN.
        /// </summary>
        public int GetResignation(byte locationCode, DateTime monthStartDate, DateTime monthEndDate)
        {
            StringBuilder query = new StringBuilder();

            query.AppendLine("SELECT Count(emp.EmployeeCode) as count");
            query.AppendLine("from [dbo].[Employees] emp");
            query.AppendLine("Inner Join [dbo].[Location] loc on emp.LocationCode = loc.LocationCode ");
            query.AppendLine($"WHERE loc.Closed = 0 AND (ResignationDate BETWEEN '{monthStartDate:yyyy-MM-dd}' AND '{monthEndDate:yyyy-MM-dd}') ");
            if (locationCode > 0)
            {
                query.AppendLine($" AND loc.LocationCode={locationCode} ");
            }

            return DapperDataLayer.ExecuteScalar<int>(CommonFunctions.GetConnectionStringByConfig(), query.ToString(), null);
        }

        /// <summary>
        /// Divides the resignations during the month by the staff present at its start. Example: 2
        /// resignations with an opening count of 40 give 0.05. An opening count of 0 gives
        /// Infinity, or NaN, because both values are doubles.
        /// </summary>
        public double GetTurnover(byte locationCode, DateTime monthStartDate, DateTime monthEndDate)
        {
            double openningCount = GetOpenningCount(locationCode, monthStartDate);
            double resignation = GetResignation(locationCode, monthStartDate, monthEndDate);
            return resignation / openningCount;
        }

        /// <summary>
        /// Counts open locations whether or not they have any employees. It takes no location or
        /// date arguments.
        /// </summary>
        public int GetLocationCount()
        {
            string query = string.Format("SELECT Count(*) as count FROM dbo.Location WHERE Closed = 0");
            return DapperDataLayer.ExecuteScalar<int>(CommonFunctions.GetConnectionStringByConfig(), query, null);
        }
    }
}
