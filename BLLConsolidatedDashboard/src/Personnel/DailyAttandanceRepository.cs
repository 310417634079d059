/*
 * Counts and lists attendance records from per-branch payroll databases for the consolidated
 * dashboard. GetDailyAttandance looks up the requested branches through BranchRepository, opens
 * each branch's payroll database, counts matching rows in one monthly TimeAttend table and turns
 * the counts into chart items. GetDailyAttandanceEmployees runs the same table choice and code
 * mapping for one branch and returns the matching employee rows. Both methods write the mapped
 * VacationCode and CareerLevelCode back into the search object they receive.
 */
using BLL.Base;
using Dapper;
using Models.Base;
using Models.ConsolidatedDashboard;
using Models.ConsolidatedDashboard.Personnel;
using Models.DALTATOWebClients;
using BranchModel = Models.DALTATOWebClients.BranchModel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.ConsolidatedDashboard.Personnel
{
    public class DailyAttandanceRepository : BaseRepository
    {
        private readonly string _clientCode;
        /// <summary>
        /// Used only to build BranchRepository for branch lookups; the connectionString given to
        /// the constructor goes to the base class.
        /// </summary>
        private readonly string _clientConnectionString;

        public DailyAttandanceRepository(string clientConnectionString, string connectionString, string clientCode, Languages languageId)
            : base(connectionString, languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
        }

        /// <summary>
        /// Yields one ChartModel per branch whose query succeeded, with count and a value computed
        /// against the sum of counts over those branches.
        /// </summary>
        public List<ChartModel> GetDailyAttandance(DailyAttandanceSearch search)
        {
            List<ChartModel> result = new List<ChartModel>();
            BranchRepository _branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            List<BranchModel> branches = _branchRepository.GetBranchesByIds(search.SrchBranches);
            // Summed over the branches that succeed; it is the divisor in the loop that sets each
            // item's value.
            int totalCount = 0;
            List<ChartModel> tempResult = new List<ChartModel>();
            foreach (BranchModel b in branches)
            {
                try
                {
                    // WFStartPeriodTransaction is read from each branch's own application
                    // database, so branches can choose different monthly tables for the same date.
                    int StartPeriod = Convert.ToInt32(new BLL.Common.ConfigParameterRepository(b.BranchAppConnection, LanguageId).GetById("WFStartPeriodTransaction").ConfigValue);
                    DateTime tempEnd = search.FromAttandanceDate;
                    // With a start period after day 1, dates on or after it fall in the next
                    // month's table: a from-date on 25 March with StartPeriod 21 moves to April,
                    // giving TimeAttend plus the year and 04; on 10 March it stays in March.
                    // StartPeriod 1 never shifts.
                    if (tempEnd.Day >= StartPeriod && StartPeriod != 1)
                    {
                        tempEnd = tempEnd.AddMonths(1);
                    }
                    // Only FromAttandanceDate chooses the table, so rows are read from this single
                    // table whatever ToAttandanceDate is.
                    string tableName = "TimeAttend" + tempEnd.Year.ToString() + tempEnd.Month.ToString("00");
                    string dataBase = b.PayrollDataBaseName;
                    string serverName = b.PayrollServerName;
                    String serverPassword = ConfigurationManager.AppSettings["PayrollPassword"];
                    // Server and catalog come from the branch record, while user id and password
                    // come from the PayrollUserId and PayrollPassword app settings.
                    using (IDbConnection cn = new SqlConnection("data source=" + serverName + ";initial catalog=" + dataBase + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + serverPassword + "; MultipleActiveResultSets=True;App=EntityFramework;"))
                    {
                        // Central codes are mapped to this branch's local codes on every pass,
                        // overwriting the shared search object; with no central vacation code the
                        // value becomes 0, which is not null, so the query compares VacationCode
                        // with 0.
                        search.VacationCode = (search.CentralVacationCode > 0 ? cn.Query<int>("Select VacationCode From [dbo].[VacationType] where CentralCode = @code", new { @code = search.CentralVacationCode }).FirstOrDefault() : 0);
                        // Without a central level code, CareerLevelCode keeps whatever it already
                        // holds, including a value mapped for an earlier branch.
                        if (search.CentralCareerLevelCode != null)
                        {
                            search.CareerLevelCode = cn.Query<int>("Select LevelCode From [dbo].[Levels] where CentralCode = @code", new { @code = search.CentralCareerLevelCode }).FirstOrDefault();
                        }

                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine("SELECT");
                        sb.AppendLine("count(tim.VacationCode) as CountOfEmployeeAttendance");
                        sb.AppendLine("FROM " + tableName + " as tim");
                        sb.AppendLine("inner join Employees emp on emp.EmployeeCode=tim.EmployeeCode");
                        sb.AppendLine("where tim.Date  >= @fromDate and tim.Date  <= @toDate");
                        // A null level code turns the level filter off; otherwise only employees
                        // at or below that level count.
                        sb.AppendLine(" and(@vacationTypeCode is null or tim.VacationCode = @vacationTypeCode)");
                        sb.AppendLine("and(@levelCode is null or emp.LevelCode <= @levelCode)");
                        // Only employees whose section and employee codes appear in the
                        // comma-separated lists passed to dbo.f_split are counted.
                        sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                        sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                        var count = cn.Query<int?>(sb.ToString(), new
                        {
                            fromDate = search.FromAttandanceDate,
                            toDate = search.ToAttandanceDate,
                            vacationTypeCode = search.VacationCode,
                            levelCode = search.CareerLevelCode,
                            empCodes = search.EmployeeCodes,
                            sectionCodes = search.SectionCodes
                        })
.FirstOrDefault();
                        // A null count from the query is treated as zero in both the total and the
                        // item.
                        totalCount += count ?? 0;

                        tempResult.Add(new ChartModel
                        {
                            category = LanguageId == Languages.English ? b.Name : b.NameAr,
                            count = count ?? 0,
                            FieldCode = b.BranchCode,
                            color = b.BranchColor
                        });
                    }
                }
                catch (Exception ex)
                {
                    // A branch that throws is written to the console and skipped, adding no item
                    // and nothing to totalCount.
                    System.Console.WriteLine(ex);
                }
            }

            foreach (ChartModel item in tempResult)
            {
                // A zero count sets value to 0 without dividing, so a zero totalCount is never a
                // divisor; otherwise count is divided by totalCount and rounded to two decimal
                // places.
                item.value = item.count > 0 ? Math.Round(item.count / totalCount, 2) : 0;
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Works against a single branch chosen by search.BranchCode, with the same monthly table
        /// rule as GetDailyAttandance.
        /// </summary>
        public List<EmployeeDashboardModel> GetDailyAttandanceEmployees(DailyAttandanceSearch search)
        {
            BranchRepository _branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            BranchModel branch = _branchRepository.GetById(search.BranchCode);
            string password = ConfigurationManager.AppSettings["PayrollPassword"];
            string connection = "data source=" + branch.PayrollServerName + ";initial catalog=" + branch.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + password + "; MultipleActiveResultSets=True;App=EntityFramework;";
            int StartPeriod = Convert.ToInt32(new BLL.Common.ConfigParameterRepository(branch.BranchAppConnection, LanguageId).GetById("WFStartPeriodTransaction").ConfigValue);
            DateTime tempEnd = search.FromAttandanceDate;
            if (tempEnd.Day >= StartPeriod && StartPeriod != 1)
            {
                tempEnd = tempEnd.AddMonths(1);
            }
            string tableName = "TimeAttend" + tempEnd.Year.ToString() + tempEnd.Month.ToString("00");
            using (IDbConnection cn = new SqlConnection(connection))
            {
                // Mapped codes are written back into search before the query reads them.
                search.VacationCode = (search.CentralVacationCode > 0 ? cn.Query<int>("Select VacationCode From [dbo].[VacationType] where CentralCode = @code", new { @code = search.CentralVacationCode }).FirstOrDefault() : 0);
                if (search.CentralCareerLevelCode != null)
                {
                    search.CareerLevelCode = cn.Query<int>("Select LevelCode From [dbo].[Levels] where CentralCode = @code", new { @code = search.CentralCareerLevelCode }).FirstOrDefault();
                }
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Select");
                sb.AppendLine("emp.EmployeeCode, emp.Name, emp.Arabic_Name,tim.Date as AttandanceDate,");
                // A language id that casts to 1 selects the Arabic section name; any other value
                // selects the Name column.
                sb.AppendLine("case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end as SectionName,");
                sb.AppendLine("AcTimeIn, AcTimeOut");
                sb.AppendLine("FROM " + tableName + " as tim");
                sb.AppendLine("inner join Employees emp on emp.EmployeeCode=tim.EmployeeCode");
                sb.AppendLine("inner join Sections Sec on emp.SectionCode=Sec.SectionCode");
                // Unlike the count query, the vacation filter here is always an exact match, with
                // no null case.
                sb.AppendLine("where  tim.Date  >= @fromDate and tim.Date  <= @toDate and tim.VacationCode=@vacationCode");
                sb.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sb.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sb.AppendLine("and(@levelCode is null or emp.LevelCode <= @levelCode)");
                var result = cn.Query<EmployeeDashboardModel>(sb.ToString(), new
                {
                    langCode = (int)LanguageId,
                    fromDate = search.FromAttandanceDate,
                    toDate = search.ToAttandanceDate,
                    sectionCodes = search.SectionCodes,
                    vacationCode = search.VacationCode,
                    empCodes = search.EmployeeCodes,
                    levelCode = search.CareerLevelCode
                });
                // The rows are materialized before the using block disposes the connection.
                return result.ToList();
            }
        }
    }
}
