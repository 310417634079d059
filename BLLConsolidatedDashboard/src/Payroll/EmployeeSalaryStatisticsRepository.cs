/*
 * Builds payroll dashboard statistics on employees grouped by salary status, reading each selected
 * branch's own payroll database, whose server and catalog come from BranchRepository.
 * GetEmployeeSalaryStatistics loops over the branches and, by search.EmployeeStatus, calls one of
 * four private count methods. Each count method turns the central band code into the branch's
 * local band code and counts rows for that band in the searched month's Results table.
 * GetStatusEmployeesSalaryDetials runs the matching detail query for one branch. The hire and
 * resignation filters use a pay period from DtBeginDate, which takes its start day from the
 * WFStartPeriodTransaction config value.
 */
using BLL.Base;
using BLL.Common;
using Dapper;
using DAL.Common;
using Models.Base;
using Models.Common;
using Models.ConsolidatedDashboard;
using Models.ConsolidatedDashboard.Payroll;
using Models.ConsolidatedDashboard.Personnel;
using Models.DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;


namespace BLL.ConsolidatedDashboard.Payroll
{
    /// <summary>
    /// Uses two connection strings besides the per-branch payroll ones: the base class's, which
    /// DtBeginDate reads as ConnectionString for the config value, and the client one, used only to
    /// look branches up.
    /// </summary>
    public class EmployeeSalaryStatisticsRepository : BaseRepository
    {
        /// <summary>
        /// Both fields are set once in the constructor and passed to every BranchRepository this
        /// class creates.
        /// </summary>
        private readonly string _clientCode;
        private readonly string _clientConnectionString;

        public EmployeeSalaryStatisticsRepository(string clientConnectionString,  string connectionString, string clientCode, Languages languageId) : base(connectionString,
            languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
        }

        /// <summary>
        /// Counts Results rows of the searched month for the band whose employee passes the
        /// activity filter. For CountryCode "EG" the filter reads emp.Active. Any other code, null
        /// included, uses the HRStatus table's HRActive flag instead. count() counts joined rows,
        /// not distinct employees.
        /// </summary>
        private int GetActiveEmployeesForSalary(EmployeeSalaryStatisticsSearch search, string connection)
        {
            var count = 0;
            string strConditions = " and  emp.Active=1";
            if (search.CountryCode != "EG")
            {
                strConditions = " and  emp.HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";
            }
            using (IDbConnection conn = new SqlConnection(connection))
            {
                // Translates the central band code from the search into this branch's BandCode
                // through dbo.Basis. With no matching row, FirstOrDefault yields 0, and the count
                // then filters on band 0.
                var centralBandCode = conn.Query<int>("select BandCode from dbo.Basis where CentralCode=@BandCode", new { BandCode = search.BandCode }).FirstOrDefault();
                StringBuilder strQry = new StringBuilder();
                strQry.AppendLine("select count(Results.EmployeeCode) ");
                // The table name is the year followed by the month padded to two digits, so Month
                // 3 reads Results, then the year, then 03. If that table is missing the query
                // throws, and GetEmployeeSalaryStatistics catches the exception for that branch.
                strQry.AppendLine($"from dbo.Results{search.Year}{search.Month.ToString("00")} as Results");
                strQry.AppendLine("Inner Join [dbo].[Employees] emp on Results.EmployeeCode = emp.EmployeeCode");
                strQry.AppendLine("where Results.BandCode=@bandCode");
                strQry.AppendLine($"{strConditions}");
                count = conn.Query<int>(strQry.ToString(), new { bandCode = centralBandCode }).FirstOrDefault();
            }
            return count;
        }
        /// <summary>
        /// Counts Results rows for the band whose employee resigned inside the searched month's pay
        /// period. For EG the filter is emp.Active=3. For other countries it excludes employees
        /// whose HRStatus is active, which is the same text the with-adjustment count uses, so
        /// outside EG both resignation counts run identical SQL.
        /// </summary>
        private int GetResignationWithOutAdjustmentEmployeesSalary(EmployeeSalaryStatisticsSearch search, string connection)
        {
            var count = 0;
            // The period bounds come from DtBeginDate, based on the configured start day and
            // search.Month. The year comes from search.Year.
            var dtBeginDate = DtBeginDate(out var dtEndDate, search.Month, Convert.ToInt32(search.Year));
            DateTime start_date = dtBeginDate.Date;
            DateTime end_date = dtEndDate.Date;
            string strConditions = " and  emp.Active=3";
            if (search.CountryCode != "EG")
            {
                strConditions = " and  emp.HRStatusCode not in (SELECT HRStatusCode from HRStatus where HRActive=1)";
            }
            using (IDbConnection conn = new SqlConnection(connection))
            {
                var centralBandCode = conn.Query<int>("select BandCode from dbo.Basis where CentralCode=@BandCode", new { BandCode = search.BandCode }).FirstOrDefault();
                
                StringBuilder strQry = new StringBuilder();
                strQry.AppendLine("select count(Results.EmployeeCode) ");
                strQry.AppendLine($"from dbo.Results{search.Year}{search.Month.ToString("00")} as Results");
                strQry.AppendLine("Inner Join [dbo].[Employees] emp on Results.EmployeeCode = emp.EmployeeCode");
                strQry.AppendLine("where Results.BandCode=@bandCode  ");
                // BETWEEN includes both bounds, and both are at midnight. With start day 25 and
                // month 3, a resignation on the 24th of March counts here, and one on the 25th
                // belongs to the next period.
                strQry.AppendLine("and (emp.ResignationDate between @BeginDate and @EndDate)");
                strQry.AppendLine($"{strConditions}");
                count = conn.Query<int>(strQry.ToString(), new { bandCode = centralBandCode, BeginDate = start_date, EndDate = end_date }).FirstOrDefault();
            }
            return count;
        }
        /// <summary>
        /// Same query as the count without adjustment, except that for EG the filter is
        /// emp.Active=0 rather than 3.
        /// </summary>
        private int GetResignationWithAdjustmentEmployeesSalary(EmployeeSalaryStatisticsSearch search, string connection)
        {
            var count = 0;
            var dtBeginDate = DtBeginDate(out var dtEndDate, search.Month, Convert.ToInt32(search.Year));
            DateTime start_date = dtBeginDate.Date;
            DateTime end_date = dtEndDate.Date;
            string strConditions = " and emp.Active=0 ";
            if (search.CountryCode != "EG")
            {
                strConditions = " and  emp.HRStatusCode not in (SELECT HRStatusCode from HRStatus where HRActive=1)";
            }
            using (IDbConnection conn = new SqlConnection(connection))
            {
                var centralBandCode = conn.Query<int>("select BandCode from dbo.Basis where CentralCode=@BandCode", new { BandCode = search.BandCode }).FirstOrDefault();

                StringBuilder strQry = new StringBuilder();
                strQry.AppendLine("select count(Results.EmployeeCode)");
                strQry.AppendLine($"from dbo.Results{search.Year}{search.Month.ToString("00")} as Results");
                strQry.AppendLine("Inner Join [dbo].[Employees] emp on Results.EmployeeCode = emp.EmployeeCode");
                strQry.AppendLine("where Results.BandCode=@bandCode");
                strQry.AppendLine("and (emp.ResignationDate between @BeginDate and @EndDate)");
                strQry.AppendLine($"{strConditions}");
                count = conn.Query<int>(strQry.ToString(), new { bandCode = centralBandCode, BeginDate = start_date, EndDate = end_date }).FirstOrDefault();
            }
            return count;
        }
        /// <summary>
        /// Counts employees hired in the pay period of the searched month. The period and the
        /// results table both come from search.Year and search.Month.
        /// </summary>
        private int GetHiredEmployeesForSalary(EmployeeSalaryStatisticsSearch search, string connection)
        {
            // The period bounds come from DtBeginDate for the searched month and year, as in the
            // resignation counts.
            var dtBeginDate = DtBeginDate(out var dtEndDate, search.Month, Convert.ToInt32(search.Year));
            DateTime start_date = dtBeginDate.Date;
            DateTime end_date = dtEndDate.Date;
            var count = 0;
            using (IDbConnection conn = new SqlConnection(connection))
            {
                var centralBandCode = conn.Query<int>("select BandCode from dbo.Basis where CentralCode=@BandCode", new { BandCode = search.BandCode }).FirstOrDefault();
                StringBuilder strQry = new StringBuilder();
                strQry.AppendLine("select count(Results.EmployeeCode) ");
                strQry.AppendLine($"from dbo.Results{search.Year}{search.Month.ToString("00")} as Results");
                strQry.AppendLine("Inner Join [dbo].[Employees] emp on Results.EmployeeCode = emp.EmployeeCode");
                // No activity or HRStatus condition is appended, and CountryCode is not read.
                // Every employee hired in the period who has a Results row for the band is
                // counted, whatever their current status.
                strQry.AppendLine("where Results.BandCode=@bandCode and (emp.HiringDate between @BeginDate and @EndDate) ");
                count = conn.Query<int>(strQry.ToString(), new { bandCode = centralBandCode, BeginDate = start_date, EndDate = end_date }).FirstOrDefault();
            }

            return count;
        }
        private void GetMonthBeginAndEndDates(string connection, out DateTime dtBeginDate, out DateTime dtEndDate)
        {

            using (IDbConnection conn = new SqlConnection(connection))
            {
                var startDate = Convert.ToInt32(conn.Query<int>("SELECT ParameterValue from MainParameters where ParameterName=@name", new { name = "Start Period Transaction" }).FirstOrDefault());
                var nowDay = DateTime.Now.Day;
                if (startDate > nowDay)
                {
                    var previousMonth = DateTime.Now.AddMonths(-1);
                    dtBeginDate = new DateTime(previousMonth.Year, previousMonth.Month, startDate);
                    dtEndDate = dtBeginDate.AddMonths(1);
                }
                else
                {

                    dtBeginDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, startDate);
                    dtEndDate = dtBeginDate.AddMonths(1);
                }
            }
        }
        /// <summary>
        /// Returns one chart entry per branch with a nonzero count, in the order GetBranchesByIds
        /// returns the branches. A branch yields nothing when its count is zero, when its query
        /// throws, or when EmployeeStatus matches none of the four handled values, because count
        /// then stays 0.
        /// </summary>
        public List<ChartModel> GetEmployeeSalaryStatistics(EmployeeSalaryStatisticsSearch search)
        {
            var list = new List<ChartModel>();
            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branchList = branchRepository.GetBranchesByIds(search.BranchesIdz);
            foreach (var item in branchList)
            {
                try
                {
                    // Each branch has its own payroll server and catalog. The login comes from the
                    // PayrollUserId and PayrollPassword app settings and is shared by all
                    // branches.
                    var connection = "data source=" + item.PayrollServerName + ";initial catalog=" +
                                     item.PayrollDataBaseName +
                                     ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;";
                    var count = 0;

                    // Only one helper runs per branch. Each helper opens its own connection and
                    // repeats the band lookup itself.
                    if (search.EmployeeStatus == (int)GeneratedEmployeesSalaryStatisticsTypes.ActiveEmployees)
                    {
                        count = GetActiveEmployeesForSalary(search, connection);
                    }
                    else if (search.EmployeeStatus == (int)GeneratedEmployeesSalaryStatisticsTypes.NewEmployees)
                    {
                        count = GetHiredEmployeesForSalary(search, connection);
                    }
                    else if (search.EmployeeStatus == (int)GeneratedEmployeesSalaryStatisticsTypes.ResignationWithOutSalaryAdjustment)
                    {
                        count = GetResignationWithOutAdjustmentEmployeesSalary(search, connection);
                    }
                    else if (search.EmployeeStatus == (int)GeneratedEmployeesSalaryStatisticsTypes.ResignationWithSalaryAdjustment)
                    {
                        count = GetResignationWithAdjustmentEmployeesSalary(search, connection);
                    }

                    // Dropping zero counts keeps branches with no matching employees out of the
                    // chart.
                    if (count != 0)
                    {
                        var model = new ChartModel();
                        model.count = count;
                        // Languages.Foreign shows the branch's Name. Any other language shows
                        // NameAr.
                        model.category = LanguageId == Languages.Foreign ? item.Name : item.NameAr;
                        model.FieldCode = item.BranchCode;
                        model.color = item.BranchColor;
                        // count and value carry the same number for this chart.
                        model.value = count;
                        list.Add(model);
                    }
                }
                catch (Exception ex)
                {
                    // An exception from one branch, for example an unreachable server, is written
                    // to the console and skipped, so the remaining branches still appear.
                    Console.WriteLine(ex);
                }
            }
            return list;

        }
        /// <summary>
        /// Lists the employees behind one branch's chart entry (search.BranchCode), using the same
        /// status rules as the count methods plus an optional section filter. Unlike the chart
        /// method it has no catch, so a missing Results table or an unreachable server throws to
        /// the caller. An inner join to Sections is added, so employees whose SectionCode has no
        /// Sections row are left out, and the list can be shorter than the chart count.
        /// </summary>
        public List<EmployeeSalaryStatisticsModel> GetStatusEmployeesSalaryDetials(EmployeeSalaryStatisticsSearch search)
        {
            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branch = branchRepository.GetById(search.BranchCode);
            var connection = "data source=" + branch.PayrollServerName + ";initial catalog=" +
                             branch.PayrollDataBaseName +
                             ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;";
            // These bounds are used by the new-employees and resignation queries. All queries still receive
            // them as parameters, because one parameter object serves every branch.
            var dtBeginDate = DtBeginDate(out var dtEndDate, search.Month, Convert.ToInt32(search.Year));
            DateTime start_date = dtBeginDate.Date;
            DateTime end_date = dtEndDate.Date;

            using (IDbConnection conn = new SqlConnection(connection))
            {
                var resultTableName = $"dbo.Results{search.Year}{search.Month.ToString("00")}";
                // Same central-to-local band translation as in the count methods. A missing band
                // gives 0.
                var centralBandCode = conn.Query<int>("select BandCode from dbo.Basis where CentralCode=@BandCode", new { BandCode = search.BandCode }).FirstOrDefault();
                StringBuilder strQry = new StringBuilder();
                if (search.EmployeeStatus == (int)GeneratedEmployeesSalaryStatisticsTypes.ActiveEmployees)
                {
                    string strConditions = " and  emp.Active=1";
                    if (search.CountryCode != "EG")
                    {
                        strConditions = " and  emp.HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";
                    }
                    strQry.AppendLine("select ");
                    // LanguageId is passed as its int value, and the CASE returns the Arabic
                    // section name only when that value is 1. ABS reports LineValue's size without
                    // its sign.
                    strQry.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName, ABS(Results.LineValue) as TotalSalary ");
                    strQry.AppendLine($"from {resultTableName} as Results ");
                    strQry.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = Results.EmployeeCode");
                    strQry.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    strQry.AppendLine("where Results.BandCode = @bandCode ");
                    // A null search.SectionCode turns this condition off. Otherwise the code is
                    // compared with the section's CentralCode, not its local SectionCode.
                    strQry.AppendLine(" and (@sectionCode is null or Sec.CentralCode = @sectionCode) ");
                    strQry.AppendLine($"{strConditions}");
                   
                }
                else if (search.EmployeeStatus == (int)GeneratedEmployeesSalaryStatisticsTypes.NewEmployees)
                {
                    strQry.AppendLine("select ");
                    strQry.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName, ABS(Results.LineValue) as TotalSalary, emp.HiringDate ");
                    strQry.AppendLine($"from {resultTableName} as Results  ");
                    strQry.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = Results.EmployeeCode");
                    strQry.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    // As in the hired count, no activity condition is added, so the list includes
                    // every employee hired in the period.
                    strQry.AppendLine("where Results.BandCode = @bandCode and emp.HiringDate between @BeginDate and @EndDate ");
                    strQry.AppendLine(" and (@sectionCode is null or Sec.CentralCode = @sectionCode) ");
                    
                }
                else if (search.EmployeeStatus == (int)GeneratedEmployeesSalaryStatisticsTypes.ResignationWithOutSalaryAdjustment)
                {
                    string strConditions = " and  emp.Active=3";
                    if (search.CountryCode != "EG")
                    {
                        strConditions = " and  emp.HRStatusCode not in (SELECT HRStatusCode from HRStatus where HRActive=1)";
                    }
                    strQry.AppendLine("select ");
                    // As in the count method, this list limits resignations to the period's dates.
                    strQry.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName, ABS(Results.LineValue) as TotalSalary, emp.ResignationDate ");
                    strQry.AppendLine($"from {resultTableName} as Results ");
                    strQry.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = Results.EmployeeCode");
                    strQry.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    strQry.AppendLine("where Results.BandCode = @bandCode");
                    strQry.AppendLine(" and (emp.ResignationDate between @BeginDate and @EndDate) ");
                    strQry.AppendLine(" and (@sectionCode is null or Sec.CentralCode = @sectionCode) ");
                    strQry.AppendLine($"{strConditions}");
                    
                }
                else if (search.EmployeeStatus == (int)GeneratedEmployeesSalaryStatisticsTypes.ResignationWithSalaryAdjustment)
                {
                    // Same query as the branch above except that for EG the filter is
                    // emp.Active=0, mirroring the with-adjustment count.
                    string strConditions = " and  emp.Active=0";
                    if (search.CountryCode != "EG")
                    {
                        strConditions = " and  emp.HRStatusCode not in (SELECT HRStatusCode from HRStatus where HRActive=1)";
                    }
                    strQry.AppendLine("select ");
                    strQry.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName, ABS(Results.LineValue) as TotalSalary, emp.ResignationDate ");
                    strQry.AppendLine($"from {resultTableName} as Results ");
                    strQry.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = Results.EmployeeCode");
                    strQry.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    strQry.AppendLine("where Results.BandCode = @bandCode");
                    strQry.AppendLine(" and (emp.ResignationDate between @BeginDate and @EndDate) ");
                    strQry.AppendLine(" and (@sectionCode is null or Sec.CentralCode = @sectionCode) ");
                    strQry.AppendLine($"{strConditions}");
                }

                // Dapper maps columns onto EmployeeSalaryStatisticsModel by name. HiringDate or
                // ResignationDate is filled only for the statuses whose SELECT includes it.
                return conn.Query<EmployeeSalaryStatisticsModel>(strQry.ToString(), new { langCode = (int)LanguageId, BeginDate = start_date, EndDate = end_date, bandCode = centralBandCode, sectionCode = search.SectionCode }).ToList();
            }
        }
        /// <summary>
        /// Works out the pay period for month srchPeriod of the current year, using the
        /// "WFStartPeriodTransaction" config value. Start day 25 with srchPeriod 3 gives Feb 25
        /// to Mar 24, on any day, as the Results table of period 3 holds it.
        /// </summary>
        private DateTime DtBeginDate(out DateTime dtEndDate, int srchPeriod)
        {

            // The start day is read on every call through ConfigParameterRepository, using the
            // base connection string rather than a branch's payroll database. A value that isn't a
            // number makes Convert.ToInt32 throw.
            var startDate = Convert.ToInt32(new ConfigParameterRepository(ConnectionString, LanguageId).GetById("WFStartPeriodTransaction").ConfigValue);
            DateTime dtBeginDate = DateTime.Now;
            // A start day above 1 means the period begins in the previous month. Day 1 keeps the
            // period inside its own calendar month: period 3 then runs from March 1 to March 31.
            if (startDate > 1)
            {
                dtBeginDate = DateTime.Now;
                // srchPeriod must be 1 to 12, and the start day must exist in that month, or the
                // constructor throws ArgumentOutOfRangeException. For example, start day 30 with
                // period 2 throws.
                dtBeginDate = new DateTime(dtBeginDate.Year, srchPeriod, startDate);
                // For period 1, stepping back a month lands in December of the previous year.
                // Start day 25 gives December 25 to January 24.
                dtBeginDate = dtBeginDate.AddMonths(-1);
                dtEndDate = dtBeginDate.AddMonths(1);
                // Ending one day before the next period's start keeps consecutive periods from
                // overlapping.
                dtEndDate = dtEndDate.AddDays(-1);
            }
            else
            {
                dtBeginDate = DateTime.Now;
                // A start day of 0 or below also reaches this branch and makes the constructor
                // throw.
                dtBeginDate = new DateTime(dtBeginDate.Year, srchPeriod, startDate);
                dtEndDate = dtBeginDate.AddMonths(1);
                dtEndDate = dtEndDate.AddDays(-1);
            }
            return dtBeginDate;
        }

        /// <summary>
        /// Same period as above, moved into year srchYear.
        /// </summary>
        private DateTime DtBeginDate(out DateTime dtEndDate, int srchPeriod, int srchYear)
        {
            // The base overload always builds dates in the current year, so both ends are shifted
            // by the year difference. With current year Y and srchYear Y-1, the offset is -1 and
            // the whole period moves back one year.
            var yearOffset = srchYear - DateTime.Now.Year;
            var dtBeginDate = DtBeginDate(out dtEndDate, srchPeriod).AddYears(yearOffset);
            // AddYears keeps the month and day, except that February 29 becomes February 28 in a
            // non-leap year.
            dtEndDate = dtEndDate.AddYears(yearOffset);
            return dtBeginDate;
        }
    }


}
