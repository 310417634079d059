/*
 * Produces per-branch employee counts for a chosen pay period and lists the employees behind those
 * counts. The status can be active, newly hired, resigned, or active plus resigned.
 * GetEmployeeStatistics and GetStatusEmployeesDetials each connect to a branch's own payroll
 * database and pick a query by status id 1, 2, 3 or any other value. Period bounds come from
 * DtBeginDate, which reads the configured start day through ConfigParameterRepository on the base
 * connection string. Active employees are read from the month's X_Employees snapshot table, named
 * by year and two-digit month, while hires and resignations are read from the live Employees table
 * by date range.
 */
using BLL.Base;
using BLL.Common;
using Dapper;
using Models.Base;
using Models.ConsolidatedDashboard;
using Models.ConsolidatedDashboard.Personnel;
using Models.DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.ConsolidatedDashboard.Personnel
{
    public class EmployeeStatisticsRepository : BaseRepository
    {

        /// <summary>
        /// The client code and client connection string only feed BranchRepository; the base
        /// ConnectionString is used for the start-day lookup in DtBeginDate.
        /// </summary>
        private readonly string _clientCode;
        private readonly string _clientConnectionString;
        public EmployeeStatisticsRepository(string clientConnectionString, string connectionString, string clientCode, Languages languageId)
           : base(connectionString, languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
        }

        private int GetActiveEmployees(string sectionCodes, string empCodes, byte? securityLevel, string connection)
        {
            var activeEmpCount = 0;


            using (IDbConnection db = new SqlConnection(connection))
            {
                var sb = new StringBuilder();
                sb.AppendLine("select");
                sb.AppendLine("COUNT(EmployeeCode)");
                sb.AppendLine("from Employees");
                sb.AppendLine("where Active=1");
                sb.AppendLine(
                    " and (SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(
                    " and (EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine(
                    " and (Security is null or Security <= @secLevel)");

                activeEmpCount = db.Query<int>(sb.ToString(),
                    new
                    {
                        sectioncodes = sectionCodes,
                        empCodes,
                        seclevel = securityLevel
                    }).FirstOrDefault();


            }

            return activeEmpCount;
        }

        /// <summary>
        /// Counts active rows in the period's snapshot table rather than in Employees, so the
        /// figure reflects the month as stored. For srchYear 2024 and srchPeriod 3 the table is
        /// X_Employees202403: the month is zero-padded by "00" but the year is not.
        /// </summary>
        private int GetActiveEmployees(string connection, int srchPeriod, int srchYear, string countryCode = "EG")
        {
            var activeEmpCount = 0;
            var payrollyear = srchYear;
            // EG uses the Active flag; other countries test HRStatusCode against HRStatus rows
            // flagged HRActive=1. The leading " and" lets it follow "where 1=1".
            var activeEmployeeStr = " and  Active=1";
            if (countryCode != "EG")
            {
                activeEmployeeStr = " and  HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";

            }

            using (IDbConnection db = new SqlConnection(connection))
            {
                var sb = new StringBuilder();
                sb.AppendLine("select");
                sb.AppendLine("COUNT(EmployeeCode)");
                sb.AppendLine("from X_Employees" + payrollyear + srchPeriod.ToString("00") + "  as Emp");
                sb.AppendLine("where 1=1");
                sb.AppendLine(activeEmployeeStr);
                activeEmpCount = db.Query<int>(sb.ToString()).FirstOrDefault();



            }

            return activeEmpCount;
        }

        /// <summary>
        /// Counts employees active in the period's snapshot whose code is not among those hired
        /// within the same period, giving the active headcount minus the period's new hires. EXCEPT
        /// returns distinct codes, so a code listed twice in the snapshot counts once. The outer
        /// SELECT COUNT wraps the EXCEPT so the set operation completes before counting.
        /// </summary>
        private int GetActiveEmployeesHiredBefore(string connection, int srchPeriod, int srchYear, string countryCode = "EG")
        {
            // Both bounds come from the searched year and month, not from the current date.
            DateTime dateBegin = DtBeginDate(out var dateFinished, srchPeriod, srchYear);
            var activeEmployeeStr = " and  Active=1";
            if (countryCode != "EG")
            {
                activeEmployeeStr = " and  HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";
            }

            using (IDbConnection db = new SqlConnection(connection))
            {
                var sb = new StringBuilder();
                sb.AppendLine("select COUNT(EmployeeCode) from (");
                sb.AppendLine("select EmployeeCode");
                sb.AppendLine("from X_Employees" + srchYear + srchPeriod.ToString("00") + "  as Emp");
                sb.AppendLine("where 1=1");
                sb.AppendLine(activeEmployeeStr);
                // The hire check reads the live Employees table, so an employee whose HiringDate
                // falls in the period is excluded even though the snapshot lists them as active.
                sb.AppendLine("EXCEPT select EmployeeCode");
                sb.AppendLine("from Employees");
                sb.AppendLine("where (HiringDate between @BeginDate and @EndDate)");
                sb.AppendLine(") as Act");
                return db.Query<int>(sb.ToString(),
                    new
                    {
                        BeginDate = dateBegin.Date,
                        EndDate = dateFinished.Date
                    }).FirstOrDefault();
            }
        }

        private int GetHiredEmployees(string sectionCodes, string empCodes, byte? securityLevel, string connection)
        {

            DateTime dateBegin = DtBeginDate(out var dateFinished);
            var beginDate = dateBegin.Date;
            var endDate = dateFinished.Date;

            var hEmployees = 0;

            using (IDbConnection db = new SqlConnection(connection))
            {
                var sb = new StringBuilder();
                sb.AppendLine("select");
                sb.AppendLine("COUNT(EmployeeCode)");
                sb.AppendLine("from Employees");
                sb.AppendLine("where (HiringDate between @BeginDate and @EndDate)");
                sb.AppendLine(" and (SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                hEmployees = db.Query<int>(sb.ToString(),
                    new
                    {
                        BeginDate = beginDate,
                        EndDate = endDate,
                        SectioNCodes = sectionCodes
                    }).FirstOrDefault();

            }

            return hEmployees;
        }

        /// <summary>
        /// Counts employees in the live Employees table hired inside the configured pay period,
        /// whatever their current status. BETWEEN includes both the start and the end date.
        /// </summary>
        private int GetHiredEmployees(string connection, int srchPeriod, int srchYear)
        {
            DateTime dateBegin = DtBeginDate(out var dateFinished, srchPeriod, srchYear);
            var beginDate = dateBegin.Date;
            var endDate = dateFinished.Date;


            var hEmployees = 0;

            using (IDbConnection db = new SqlConnection(connection))
            {
                var sb = new StringBuilder();
                sb.AppendLine("select");
                sb.AppendLine("COUNT(EmployeeCode)");
                sb.AppendLine("from Employees");
                sb.AppendLine("where (HiringDate between @BeginDate and @EndDate)");

                hEmployees = db.Query<int>(sb.ToString(),
                    new
                    {
                        BeginDate = beginDate,
                        EndDate = endDate
                    }).FirstOrDefault();


            }

            return hEmployees;
        }

        private int GetResignationEmployees(string sectionCodes, string empCodes, byte? securityLevel, string connection, string countryCode = "EG")
        {
            DateTime dateBegin = DtBeginDate(out var dateFinished);
            var beginDate = dateBegin.Date;
            var endDate = dateFinished.Date;


            var resEmpCount = 0;
            var missingEmployeeStr = " and  (Active=0 or  Active=3)";
            if (countryCode != "EG")
            {
                missingEmployeeStr = " and  HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";

            }

            using (IDbConnection db = new SqlConnection(connection))
            {
                var sb = new StringBuilder();
                sb.AppendLine("select");
                sb.AppendLine("COUNT(EmployeeCode)");
                sb.AppendLine("from Employees");
                sb.AppendLine("where (ResignationDate between @BeginDate and @EndDate)");
                sb.AppendLine(" and (SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(missingEmployeeStr);
                resEmpCount = db.Query<int>(sb.ToString(),
                    new
                    {
                        BeginDate = beginDate,
                        EndDate = endDate,
                        SectioNCodes = sectionCodes
                    }).FirstOrDefault();

            }

            return resEmpCount;
        }

        /// <summary>
        /// Counts employees whose ResignationDate falls in the pay period and who are no longer
        /// active. In EG that means Active 0 or 3; elsewhere it means a status code not flagged
        /// HRActive=1 in HRStatus. It reads the live Employees table, not the snapshot.
        /// </summary>
        private int GetResignationEmployees(string connection, int srchPeriod, int srchYear, string countryCode = "EG")
        {
            DateTime dateBegin = DtBeginDate(out var dateFinished, srchPeriod, srchYear);
            var beginDate = dateBegin.Date;
            var endDate = dateFinished.Date;


            var resEmpCount = 0;
            var missingEmployeeStr = " and  (Active=0 or  Active=3)";
            if (countryCode != "EG")
            {
                missingEmployeeStr = " and  HRStatusCode not in (SELECT HRStatusCode from HRStatus where HRActive=1)";

            }

            using (IDbConnection db = new SqlConnection(connection))
            {
                var sb = new StringBuilder();
                sb.AppendLine("select");
                sb.AppendLine("COUNT(EmployeeCode)");
                sb.AppendLine("from Employees");
                sb.AppendLine("where (ResignationDate between @BeginDate and @EndDate)");
                sb.AppendLine(missingEmployeeStr);
                resEmpCount = db.Query<int>(sb.ToString(),
                    new
                    {
                        BeginDate = beginDate,
                        EndDate = endDate
                    }).FirstOrDefault();

            }

            return resEmpCount;
        }

        /// <summary>
        /// Computes the pay period [start, end] for a given year and month. The period starts on
        /// the configured day WFStartPeriodTransaction and ends the day before the same day of the
        /// next month. For example, a start day of 21 with March gives 21 Feb to 20 Mar.
        /// </summary>
        private DateTime DtBeginDate(out DateTime dtEndDate, int srchPeriod, int srchYear)
        {
            // The start day is read from configuration on each call; a non-numeric value makes
            // Convert.ToInt32 throw.
            var repository = new ConfigParameterRepository(ConnectionString, LanguageId);
            var startPeriod = Convert.ToInt32(repository.GetById("WFStartPeriodTransaction").ConfigValue);

            // A period whose start day is after the 1st begins in the month before, as its
            // X_Employees table does, whatever the current day. For example, with a start day
            // of 21, March yields 21 Feb to 20 Mar.
            if (startPeriod > 1)
            {
                // The date is built in the searched month before stepping back a month, so the
                // start day must exist in that month: a start day of 30 with February makes the
                // DateTime constructor throw ArgumentOutOfRangeException.
                var startDate = new DateTime(srchYear, srchPeriod, startPeriod).AddMonths(-1);
                dtEndDate = startDate.AddMonths(1).AddDays(-1);
                return startDate;

            }

            // Reached when the start day is 1 or less. With a start day of 1 the period is the
            // calendar month itself, so March gives 1 Mar to 31 Mar.
            var startDate1 = new DateTime(srchYear, srchPeriod, startPeriod);
            dtEndDate = startDate1.AddMonths(1).AddDays(-1);
            return startDate1;
        }

        private DateTime DtBeginDate(out DateTime dtEndDate)
        {
            var repository = new ConfigParameterRepository(ConnectionString, LanguageId);
            var startPeriod = Convert.ToInt32(repository.GetById("WFStartPeriodTransaction").ConfigValue);

            var toDay = Convert.ToInt32(DateTime.Now.Day);
            if (startPeriod > toDay)
            {
                var startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, startPeriod).AddMonths(-1);
                dtEndDate = startDate.AddMonths(1).AddDays(-1);
                return startDate;

            }

            var startDate1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, startPeriod);
            dtEndDate = startDate1.AddMonths(1).AddDays(-1);
            return startDate1;
        }

        /// <summary>
        /// Returns chart entries for the branches in srchBranches that have a non-zero count for
        /// the chosen status. Status 1 is active excluding the period's hires, 2 is hired in the
        /// period and 3 is resigned in the period. Any other value, null included, gives the active
        /// snapshot count plus the period's resignations. Branches with a zero count or a failed
        /// query are left out.
        /// </summary>
        public List<ChartModel> GetEmployeeStatistics(List<int> srchBranches, string sectionCodes, string empCodes,
            int? employeeStausId, int srchPeriod, int srchYear, string countryCode = "EG")
        {
            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var srchStatistics = new List<ChartModel>();
            var branches = branchRepository.GetBranchesByIds(srchBranches);
            var total = 0;
            var categories = new List<ChartModel>();


            foreach (var branch in branches)
            {
                // A failing branch, for example one whose database has no X_Employees table for
                // the period, is written to the console and skipped; the other branches still
                // contribute.
                try

                {
                    var PayrollDataBaseName = branch.PayrollDataBaseName;
                    var PayrollServerName = branch.PayrollServerName;
                    var payPass = ConfigurationManager.AppSettings["PayrollPassword"];


                    string connection = ("data source=" + PayrollServerName + ";initial catalog=" +
                                         PayrollDataBaseName +
                                         ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + payPass +
                                         "; MultipleActiveResultSets=True;App=EntityFramework;");

                    int count = 0;
                    if (employeeStausId == 1)
                    {
                        count = GetActiveEmployeesHiredBefore(connection, srchPeriod, srchYear, countryCode);
                    }
                    else if (employeeStausId == 2)
                    {
                        count = GetHiredEmployees(connection, srchPeriod, srchYear);
                    }
                    else if (employeeStausId == 3)
                    {
                        count = GetResignationEmployees(connection, srchPeriod, srchYear, countryCode);
                    }
                    else
                    {
                        // The default case adds the active count from the period's snapshot to the
                        // period's resignations read from Employees.
                        count = GetActiveEmployees(connection, srchPeriod, srchYear, countryCode)
                                + GetResignationEmployees(connection, srchPeriod, srchYear, countryCode);
                    }


                    // A branch with count 0 adds nothing to total, so total equals the sum of the
                    // listed categories. The list is empty whenever total is 0, so the division
                    // below only runs with a positive total.
                    total += count;
                    if (count > 0)
                    {
                        categories.Add(new ChartModel
                        {
                            category = LanguageId == Languages.English ? branch.Name : branch.NameAr,

                            count = count,
                            FieldCode = branch.BranchCode,
                            color = branch.BranchColor
                        });
                    }



                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }

            foreach (var chartModel in categories)
            {
                // Each value is the branch count over the summed total of the listed branches,
                // rounded to two places.
                chartModel.value = Math.Round(chartModel.count / total, 2);
                srchStatistics.Add(chartModel);
            }


            return srchStatistics;
        }

        /// <summary>
        /// Lists the employees behind one branch's figure for the status, period and year given in
        /// search, using the same status choices as GetEmployeeStatistics. Rows carry code, English
        /// and Arabic name, section name in the repository language, and a date. A null Period
        /// becomes 0, which DtBeginDate passes to the DateTime constructor as month 0, so the call
        /// throws.
        /// </summary>
        public List<EmployeeDashboardModel> GetStatusEmployeesDetials(DashboardModelSearch search)
        {
            int sPeriod = search.Period.GetValueOrDefault();
            int payrollyear = (int)search.PYear;
            var dateBegin = DtBeginDate(out var dateFinished, sPeriod, payrollyear);
            var beginDate = dateBegin.Date;
            var endDate = dateFinished.Date;



            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            // There is no try/catch here, so a lookup, connection or query failure reaches the
            // caller.
            var branch = branchRepository.GetById(search.BranchCode);

            var payPass = ConfigurationManager.AppSettings["PayrollPassword"];


            string connection = ("data source=" + branch.PayrollServerName + ";initial catalog=" +
                                 branch.PayrollDataBaseName +
                                 ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + payPass +
                                 "; MultipleActiveResultSets=True;App=EntityFramework;");

            using (IDbConnection db = new SqlConnection(connection))
            {


                var sb = new StringBuilder();
                // Status 1 follows GetActiveEmployeesHiredBefore, but this EXCEPT compares whole
                // rows (code, names, section name and hiring date). A snapshot row is removed only
                // when every column matches the live Employees row of an employee hired in the
                // period.
                if (search.EmployeeStatusId == 1)
                {

                    var activeEmployeeStr = " and  (emp.Active=1)";
                    if (search.CountryCode != "EG")
                    {
                        activeEmployeeStr = " and  emp.HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";

                    }
                    sb.AppendLine("select");
                    // @langCode is the language enum's integer value: 1 picks the section's
                    // Arabic_Name and any other value its Name.
                    sb.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,HiringDate");
                    sb.AppendLine("from  X_Employees" + payrollyear + sPeriod.ToString("00") + " as emp ");
                    sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    sb.AppendLine("where 1=1 ");
                    sb.AppendLine(activeEmployeeStr);
                    sb.AppendLine("EXCEPT select");
                    sb.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,HiringDate");
                    sb.AppendLine("from Employees as emp");
                    sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    sb.AppendLine("where HiringDate between @BeginDate and @EndDate ");
                }
                else if (search.EmployeeStatusId == 2)
                {
                    // Status 2 lists every employee hired in the period from live Employees, with
                    // no status filter, as GetHiredEmployees counts them.
                    sb.AppendLine("select");
                    sb.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,HiringDate");
                    sb.AppendLine("from Employees as emp");
                    sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    sb.AppendLine("where HiringDate between @BeginDate and @EndDate ");
                }
                else if (search.EmployeeStatusId == 3)
                {
                    // For EG this tests Active!=1; other countries exclude status codes flagged
                    // HRActive=1. The date selected here is ResignationDate.
                    var missingEmployeeStr = " and  (emp.Active!=1)";
                    if (search.CountryCode != "EG")
                    {
                        missingEmployeeStr = " and  emp.HRStatusCode not in (SELECT HRStatusCode from HRStatus where HRActive=1)";

                    }
                    sb.AppendLine("SELECT");
                    sb.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,ResignationDate ");
                    sb.AppendLine("from Employees as emp");
                    sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    sb.AppendLine("where ResignationDate between @BeginDate and @EndDate ");
                    sb.AppendLine(missingEmployeeStr);
                }
                else
                {
                    // Default case: active snapshot rows are joined by UNION with rows resigned in
                    // the period. UNION removes duplicate rows and takes its column names from the
                    // first SELECT, so a resigned row's ResignationDate is returned in the
                    // HiringDate column.
                    var actEmp = " and  (emp.Active=1)";
                    var ressignEmp = " and  (emp.Active!=1)";
                    if (search.CountryCode != "EG")
                    {
                        actEmp = " and  emp.HRStatusCode  in (SELECT HRStatusCode from HRStatus where HRActive=1)";
                        ressignEmp = " and  emp.HRStatusCode not in (SELECT HRStatusCode from HRStatus where HRActive=1)";

                    }
                    sb.AppendLine("select");
                    sb.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,HiringDate");
                    sb.AppendLine("from X_Employees" + payrollyear + sPeriod.ToString("00") + " as emp ");
                    sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    sb.AppendLine("where 1=1 ");
                    sb.AppendLine(actEmp);
                    sb.AppendLine("union SELECT");
                    sb.AppendLine("emp.EmployeeCode as EmployeeCode, emp.Name ,emp.Arabic_Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName,ResignationDate ");
                    sb.AppendLine("from Employees as emp");
                    sb.AppendLine("Inner Join [dbo].[Sections] Sec on Sec.SectionCode = emp.SectionCode");
                    sb.AppendLine("where  ResignationDate between @BeginDate and @EndDate ");
                    sb.AppendLine(ressignEmp);
                }


                // All three parameters are sent for every status, and Dapper maps the result
                // columns by name onto EmployeeDashboardModel.
                return db.Query<EmployeeDashboardModel>(sb.ToString(),
                    new
                    {
                        langCode = (int)LanguageId,
                        BeginDate = beginDate,
                        EndDate = endDate
                    }).ToList();

            }
        }
    }
}
