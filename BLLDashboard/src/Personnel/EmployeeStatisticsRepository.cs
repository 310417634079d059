/*
 * Builds the counts and drill-down lists behind a personnel dashboard by running SQL through
 * Dapper against the Employees table and its Sections, Cities, Location and HRStatus lookups. Each
 * query method opens its own connection from CommonFunctions.GetConnectionStringByConfig, builds
 * the query text in a StringBuilder and passes filters as parameters, with section, employee,
 * department and location lists sent as one comma-separated string for dbo.f_split.
 * GetEmployeeStatistics combines three private counts (hired, still employed, resigned) into a
 * three-slice chart, while the other public methods each return one chart series or one employee
 * list. Section, city and location names come back in Arabic when the repository's LanguageId
 * casts to 1. When the country code is not "EG", employment status is judged from
 * HRStatus.HRActive instead of the Active column.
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
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Personnel
{
    /// <summary>
    /// Keeps no state beyond what BaseRepository holds. The connection string given to the
    /// constructor is used here only to build the ConfigParameterRepository in the period helpers,
    /// while every query uses the configured connection string.
    /// </summary>
    public class EmployeeStatisticsRepository : BaseRepository
    {

        public EmployeeStatisticsRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
        }
        /// <summary>
        /// Counts employees whose ResignationDate is after the end date, meaning they are still
        /// employed on that day. The count is limited to the section and employee lists and, when
        /// given, to the departments.
        /// </summary>
        private int GettotalActiveEmployees(DateTime dtEndDate, string sectionCodes, string empCodes, List<string> listDepartmentCodes, string countryCode = "EG")
        {
            string strListDepartmentCodes = string.Empty;
            // .Date drops the time of day, so @EndDate is midnight of the given day.
            DateTime mdtEndDate = dtEndDate.Date;
            int totalMessages = 0;

            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder strQuery = new StringBuilder();

                strQuery.AppendLine("select");
                strQuery.AppendLine("COUNT(EmployeeCode)");
                strQuery.AppendLine("from Employees ");
                strQuery.AppendLine("where  (ResignationDate > @EndDate)");
                strQuery.AppendLine(" and (SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                strQuery.AppendLine(" and (EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");

                // The department filter is appended only for a non-empty list. Otherwise
                // @departmentCodes is still sent as an empty string, but the SQL never references
                // it.
                if (listDepartmentCodes != null && listDepartmentCodes.Count > 0)
                {
                    strListDepartmentCodes = string.Join(",", listDepartmentCodes);
                    strQuery.AppendLine(" and (Employees.DepartmentCode IN(SELECT val FROM dbo.f_split(@departmentCodes, ',')))");
                }

                // COUNT returns exactly one row, so FirstOrDefault yields the count itself.
                totalMessages = db.Query<int>(strQuery.ToString(), new { EndDate = mdtEndDate, sectioncodes = sectionCodes, departmentCodes = strListDepartmentCodes, empCodes = empCodes }).FirstOrDefault();

            }

            return totalMessages;
        }

        /// <summary>
        /// Counts employees hired in the period. BETWEEN includes both ends, so a hire on the begin
        /// day or the end day is counted.
        /// </summary>
        private int GetHiredEmployees(string sectionCodes, string empCodes, DateTime dtBeginDate, DateTime dtEndDate, List<string> listDepartmentCodes)
        {
            string strListDepartmentCodes = string.Empty;
            DateTime mdtBeginDate = dtBeginDate.Date;
            DateTime mdtEndDate = dtEndDate.Date;
            int totalMessages = 0;

            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder strQuery = new StringBuilder();

                strQuery.AppendLine("select");
                strQuery.AppendLine("COUNT(EmployeeCode)");
                strQuery.AppendLine("from Employees");
                strQuery.AppendLine("where (HiringDate between @BeginDate and @EndDate)");
                strQuery.AppendLine(" and (SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                strQuery.AppendLine(" and (EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                if (listDepartmentCodes != null && listDepartmentCodes.Count > 0)
                {
                    strListDepartmentCodes = string.Join(",", listDepartmentCodes);
                    strQuery.AppendLine(" and (Employees.DepartmentCode IN(SELECT val FROM dbo.f_split(@departmentCodes, ',')))");
                }
                totalMessages = db.Query<int>(strQuery.ToString(), new { BeginDate = mdtBeginDate, EndDate = mdtEndDate, sectioncodes = sectionCodes, departmentCodes = strListDepartmentCodes, empCodes = empCodes }).FirstOrDefault();

            }

            return totalMessages;
        }

        /// <summary>
        /// Counts employees who resigned in the period and whose status marks them as no longer
        /// active.
        /// </summary>
        private int GetResignationEmployees(DateTime dtBeginDate, DateTime dtEndDate, string sectionCodes, string empCodes, List<string> listDepartmentCodes, string countryCode = "EG")
        {
            string strListDepartmentCodes = string.Empty;
            // For "EG", the test reads the Active column, taking values 0 or 3. Any other country
            // code, including null, instead takes every HRStatusCode that is not flagged
            // HRActive=1 in HRStatus.
            string status = " and  (Active=0 or  Active=3)";
            if (countryCode != "EG")
            {
                status = " and  HRStatusCode not in (SELECT HRStatusCode from HRStatus where HRActive=1)";

            }
            DateTime mdtBeginDate = dtBeginDate.Date;
            DateTime mdtEndDate = dtEndDate.Date;
            int totalMessages = 0;

            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder strQuery = new StringBuilder();

                strQuery.AppendLine("select");
                strQuery.AppendLine("COUNT(EmployeeCode)");
                strQuery.AppendLine("from Employees");
                strQuery.AppendLine("where ( ResignationDate between @BeginDate and @EndDate)");
                strQuery.AppendLine(" and (SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                strQuery.AppendLine(" and (EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                // The status fragment begins with "and", so it must come after the WHERE clause
                // built above.
                strQuery.AppendLine(status);

                if (listDepartmentCodes != null && listDepartmentCodes.Count > 0)
                {
                    strListDepartmentCodes = string.Join(",", listDepartmentCodes);
                    strQuery.AppendLine(" and (Employees.DepartmentCode IN(SELECT val FROM dbo.f_split(@departmentCodes, ',')))");
                }
                totalMessages = db.Query<int>(strQuery.ToString(), new { BeginDate = mdtBeginDate, EndDate = mdtEndDate, sectioncodes = sectionCodes, departmentCodes = strListDepartmentCodes, empCodes = empCodes }).FirstOrDefault();

            }

            return totalMessages;
        }

        /// <summary>
        /// Works out the period for a given month and year from the configured start day
        /// WFStartPeriodTransaction. It returns the begin date and hands back the end date through
        /// dtEndDate.
        /// </summary>
        private DateTime DtBeginDateWithMonthYear(out DateTime dtEndDate, int month, int year)
        {
            ConfigParameterRepository _ConfigParameterRepository = new ConfigParameterRepository(ConnectionString, LanguageId);
            // Convert.ToInt32 turns a null ConfigValue into 0 and throws FormatException on text
            // that is not numeric.
            int day = Convert.ToInt32(_ConfigParameterRepository.GetById("WFStartPeriodTransaction").ConfigValue);
            DateTime dtBeginDate;
            // With a start day above 1, the period opens in the previous month: day 21 and month 3
            // give a begin of the 21st of month 2 and an end of the 20th of month 3. With day 1,
            // it is the calendar month, from the 1st to the last day. A day that the month lacks,
            // or one below 1, makes the DateTime constructor throw.
            if (day > 1)
            {
                dtBeginDate = new DateTime(year, month, day).AddMonths(-1);
                dtEndDate = dtBeginDate.AddMonths(1).AddDays(-1);
            }
            else
            {
                dtBeginDate = new DateTime(year, month, day);
                dtEndDate = dtBeginDate.AddMonths(1).AddDays(-1);
            }
            return dtBeginDate;
        }

        /// <summary>
        /// Same as the method above, but the year is always the current one, and whether the period
        /// shifts back a month depends on today's day.
        /// </summary>
        private DateTime DtBeginDateWithMonth(out DateTime dtEndDate, int month)
        {
            ConfigParameterRepository _ConfigParameterRepository = new ConfigParameterRepository(ConnectionString, LanguageId);
            int day = Convert.ToInt32(_ConfigParameterRepository.GetById("WFStartPeriodTransaction").ConfigValue);
            int nowDay;
            DateTime dtBeginDate;
            nowDay = Convert.ToInt32(DateTime.Now.Day);
            // If the start day is still ahead of today, the period that began a month earlier is
            // taken. For example, start day 21 on day 10 with month 3 gives the 21st of month 2 to
            // the 20th of month 3; on day 25 it gives the 21st of month 3 to the 20th of month 4.
            if (day > nowDay)
            {
                dtBeginDate = new DateTime(DateTime.Now.Year, month, day);
                dtBeginDate = dtBeginDate.AddMonths(-1);
                dtEndDate = dtBeginDate.AddMonths(1).AddDays(-1);
            }
            else
            {
                dtBeginDate = new DateTime(DateTime.Now.Year, month, day);
                dtEndDate = dtBeginDate.AddMonths(1).AddDays(-1);
            }
            return dtBeginDate;
        }

        /// <summary>
        /// Builds a three-slice chart of employees who resigned, stayed active and were hired
        /// within fromDate to toDate.
        /// </summary>
        public List<ChartModel> GetEmployeeStatistics(string sectionCodes, string empCodes, string countryCode, DateTime fromDate, DateTime toDate, List<string> listDepartmentCodes)
        {
            List<ChartModel> chartData = new List<ChartModel>();
            int totalHiredEmployees = GetHiredEmployees(sectionCodes, empCodes, fromDate, toDate, listDepartmentCodes);
            int totalActiveEmployees = GettotalActiveEmployees(toDate, sectionCodes, empCodes, listDepartmentCodes, countryCode);
            int totalResignationEmployees = GetResignationEmployees(fromDate, toDate, sectionCodes, empCodes, listDepartmentCodes, countryCode);
            // Employees hired inside the period are, unless they resigned, also still employed at
            // its end. They are taken out of the active count to keep the slices apart.
            totalActiveEmployees = totalActiveEmployees - totalHiredEmployees;
            // The divisor leaves out hired employees. For example, hired 5, active 50 and resigned
            // 10 give active 45, total 55 and shares of 0.18, 0.82 and 0.09.
            int total = totalActiveEmployees + totalResignationEmployees;
            // When no employees remain active after the period's hires are removed, an empty chart
            // is returned.
            if (totalActiveEmployees == 0)
            {
                return chartData;
            }
            // FieldCode 3, 1 and 2 go with the resigned, active and hired slices, and each value
            // is rounded to two decimal places.
            chartData.Add(new ChartModel()
            {
                FieldCode = 3,
                count = (double)totalResignationEmployees,
                value = Math.Round((double)totalResignationEmployees / (double)total, 2),
                color = "#35509ce6",
                category = DashboardRes.MsgResignation
            });
            chartData.Add(new ChartModel()
            {
                FieldCode = 1,
                count = (double)totalActiveEmployees,
                value = Math.Round((double)totalActiveEmployees / (double)total, 2),
                color = "#e4a312",
                category = DashboardRes.MsgActive
            });
            chartData.Add(new ChartModel()
            {
                FieldCode = 2,
                count = (double)totalHiredEmployees,
                value = Math.Round((double)totalHiredEmployees / (double)total, 2),
                color = "#b93913",
                category = DashboardRes.MsgHired
            });
            return chartData;
        }

        /// <summary>
        /// Returns the employee list behind one chart slice, chosen by EmployeeStausID. Value 1
        /// lists employees still employed at ToDate with an active status, 2 lists those hired
        /// between FromDate and ToDate, and 3 lists those who resigned in that span with an
        /// inactive status.
        /// </summary>
        public List<EmployeeDashboardModel> GetStatusEmployeesDetials(DashboardModelSearch search)
        {
            // The two fragments are opposites: one keeps active statuses for list 1, and the other
            // keeps inactive statuses for list 3. Both switch on the same "EG" country test used
            // by the counts.
            string status = " and  Active=1";
            if (search.CountryCode != "EG")
            {
                status = " and  HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";
            }
            string statusResignation = " and  (Active=0 or  Active=3)";
            if (search.CountryCode != "EG")
            {
                statusResignation = " and  HRStatusCode not in (SELECT HRStatusCode from HRStatus where HRActive=1)";
            }
            DateTime mdtBeginDate = search.FromDate.Date;
            DateTime mdtEndDate = search.ToDate.Date;
            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder strQuery = new StringBuilder();
                string strListDepartmentCodes = string.Empty;
                // All three branches share the select list, except that the resigned list returns
                // ResignationDate instead of HiringDate. The department filter after them applies
                // to whichever branch was built.
                if (search.EmployeeStausID == 1)
                {
                    strQuery.AppendLine("select");
                    strQuery.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,HiringDate");
                    strQuery.AppendLine("from Employees as emp");
                    strQuery.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    strQuery.AppendLine("where  (ResignationDate > @EndDate)");

                    strQuery.AppendLine("and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                    strQuery.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                    strQuery.AppendLine(status);
                }
                else if (search.EmployeeStausID == 2)
                {
                    strQuery.AppendLine("select");
                    strQuery.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,HiringDate");
                    strQuery.AppendLine("from Employees as emp");
                    strQuery.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    strQuery.AppendLine("where HiringDate between @BeginDate and @EndDate ");
                    strQuery.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                    strQuery.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                }
                else if (search.EmployeeStausID == 3)
                {
                    strQuery.AppendLine("SELECT");
                    strQuery.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,ResignationDate ");
                    strQuery.AppendLine("from Employees as emp");
                    strQuery.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    strQuery.AppendLine("where ResignationDate between @BeginDate and @EndDate ");
                    strQuery.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                    strQuery.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                    strQuery.AppendLine(statusResignation);
                }
                if (search.srchDepartments != null && search.srchDepartments.Count > 0)
                {
                    strListDepartmentCodes = string.Join(",", search.srchDepartments);
                    strQuery.AppendLine(" and (emp.DepartmentCode IN(SELECT val FROM dbo.f_split(@departmentCodes, ',')))");
                }
                // Every parameter is supplied for each branch, although branch 1 does not
                // reference @BeginDate.
                var result = db.Query<EmployeeDashboardModel>(strQuery.ToString(), new
                {
                    langCode = (int)LanguageId,
                    BeginDate = mdtBeginDate,
                    sectioncodes = search.SectionCodes,
                    EndDate = mdtEndDate,
                    departmentCodes = strListDepartmentCodes,
                    empCodes = search.EmployeeCodes
                }).ToList();

                return result;
            }

        }

        /// <summary>
        /// As GetEmployeesCities for the location, for a user whose location may be unset (then location 0).
        /// </summary>
        public List<ChartModel> GetEmployeesCities(string empCodes, byte? locCode)
        {
            return GetEmployeesCities(empCodes, locCode.GetValueOrDefault());
        }

        /// <summary>
        /// Counts active employees per city within one location and the employee list, then turns
        /// the counts into chart slices.
        /// </summary>
        public List<ChartModel> GetEmployeesCities(string empCodes, byte locCode)
        {
            List<ChartModel> chartData = new List<ChartModel>();
            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder strQuery = new StringBuilder();
                // The count, category and categoryCode aliases match ChartModel's members so that
                // Dapper can map each row.
                strQuery.AppendLine("SELECT Count(emp.EmployeeCode) as count, case when @langCode = 1 then src.Arabic_Name else src.Name end as category, src.CityCode as categoryCode");
                strQuery.AppendLine("from [dbo].[Cities] src");
                strQuery.AppendLine("Inner Join [dbo].[Employees] emp on emp.CityCode = src.CityCode");
                strQuery.AppendLine("where  emp.LocationCode = @locCode and  emp.Active=1 ");
                strQuery.AppendLine("and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                strQuery.AppendLine("group by src.CityCode, src.Arabic_Name, src.Name");
                var result = db.Query<ChartModel>(strQuery.ToString(), new
                {
                    empCodes = empCodes,
                    langCode = (int)LanguageId,
                    locCode = locCode
                }).ToList();

                //Collect all counts
                double total = result.Sum(p => p.count);
                // Colors are random on each call. Next's upper bound is exclusive, giving 0 to
                // 0xFFFFFF, which is written as six hex digits after '#'.
                Random random = new Random();
                foreach (ChartModel item in result)
                {
                    // Counts of 3 and 1 give a total of 4 and values of 0.75 and 0.25. With no
                    // rows, the loop never runs and the list is empty.
                    item.value = Math.Round(item.count / total, 2);
                    item.color = String.Format("#{0:X6}", random.Next(0x1000000));
                    chartData.Add(item);
                }
            }
            return chartData;
        }
        /// <summary>
        /// Lists the employees of one city and location for the city drill-down. It uses the same
        /// country-based active-status test as GetStatusEmployeesDetials, and city names follow the
        /// language.
        /// </summary>
        public List<EmployeeDashboardModel> GetEmployeesByCityCode(int cityCode, string empCodes, string countryCode, byte locCode)
        {
            string status = " and  Active=1";
            if (countryCode != "EG")
            {
                status = " and  HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";
            }
            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder strQuery = new StringBuilder();
                strQuery.AppendLine("select");
                strQuery.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,HiringDate");
                strQuery.AppendLine(",case when @langCode = 1 then City.Arabic_Name else City.Name end as CityName");
                strQuery.AppendLine("from Employees as emp");
                strQuery.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                strQuery.AppendLine("Inner Join [dbo].[Cities] City on City.CityCode = emp.CityCode");
                strQuery.AppendLine("where  emp.CityCode=@cityCode and emp.LocationCode = @locCode");
                strQuery.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                strQuery.AppendLine(status);
                var result = db.Query<EmployeeDashboardModel>(strQuery.ToString(), new
                {
                    empCodes = empCodes,
                    langCode = (int)LanguageId,
                    cityCode = cityCode,
                    locCode = locCode
                }).ToList();

                return result;
            }
        }
        /// <summary>
        /// Counts active employees by sex for each open location (Closed = 0) within the employee
        /// and location lists.
        /// </summary>
        public List<EmployeesSexChartModel> GetNumberMaleAndFemaleBranch(DashboardModelSearch search)
        {
            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder strQuery = new StringBuilder();

                strQuery.AppendLine("select");
                // COUNT skips the NULL that the CASE yields for rows that do not match. Male
                // therefore counts only Sex=1 and Female only Sex=0, and any other value falls in
                // neither column.
                strQuery.AppendLine("count(case when Sex=1 then 1 end) as Male,");
                strQuery.AppendLine("count(case when Sex=0 then 1 end) as Female,");
                strQuery.AppendLine(" case when @langCode = 1 then loc.Arabic_Name else loc.Name end as category,");
                strQuery.AppendLine("loc.LocationCode as categoryCode ");
                strQuery.AppendLine("from [dbo].Location loc");
                strQuery.AppendLine("Inner Join [dbo].[Employees] emp on emp.LocationCode = loc.LocationCode");
                strQuery.AppendLine("where loc.Closed = 0 and  emp.Active=1 ");
                strQuery.AppendLine("and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                // SrchLocations goes straight to dbo.f_split as the location list, with no
                // department or date filter.
                strQuery.AppendLine(" and(emp.LocationCode IN(SELECT val FROM dbo.f_split(@locationCodes, ',')))");
                strQuery.AppendLine("group by loc.LocationCode, loc.Arabic_Name, loc.Name");
                var result = db.Query<EmployeesSexChartModel>(strQuery.ToString(),
                   new
                   {
                       langCode = (int)LanguageId,
                       empCodes = search.EmployeeCodes,
                       locationCodes = search.SrchLocations,
                   }).ToList();
                return result;
            }
        }
        /// <summary>
        /// Lists the active employees of open locations whose Sex equals search.Sex. This is the
        /// drill-down behind one bar of the chart built above.
        /// </summary>
        public List<EmployeeDashboardModel> GetEmployeesSex(DashboardModelSearch search)
        {
            using (IDbConnection db = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                StringBuilder strQuery = new StringBuilder();

                strQuery.AppendLine("select");
                strQuery.AppendLine("emp.EmployeeCode, emp.Name ,emp.Arabic_Name,");
                strQuery.AppendLine("case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,HiringDate,Sex");
                strQuery.AppendLine("from [dbo].Location loc");
                strQuery.AppendLine("Inner Join [dbo].[Employees] emp on emp.LocationCode = loc.LocationCode");
                strQuery.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                strQuery.AppendLine("where loc.Closed = 0 and  emp.Active=1 and  emp.Sex=@Sex ");
                strQuery.AppendLine("and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                strQuery.AppendLine(" and(emp.LocationCode IN(SELECT val FROM dbo.f_split(@locationCodes, ',')))");
                var Details = db.Query<EmployeeDashboardModel>(strQuery.ToString(), new
                {
                    langCode = (int)LanguageId,
                    empCodes = search.EmployeeCodes,
                    locationCodes = search.SrchLocations,
                    Sex = search.Sex
                }).ToList();
                return Details;
            }
        }

    }
}
