/*
 * Builds a monthly staff turnover report for up to five branches, with one row per central
 * department. GetTurnOverReport first asks DtBeginDate for a date window based on a configured
 * start day. It then takes the department list from the first branch's payroll database. For each
 * branch it runs two queries on that branch's payroll server: resignations within the window, and
 * active employees in that month's employee table. Each query helper opens its own connection and
 * returns an empty list on any error. Results are matched by DepartmentCode and turned into
 * percentages rounded to two places, with branch-wide totals written on the first department row
 * only.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using BLL.Base;
using BLL.Common;
using Dapper;
using Models.ConsolidatedDashboard;
using Models.DALTATOWebClients;
using BranchModel = Models.DALTATOWebClients.BranchModel;

namespace BLL.ConsolidatedDashboard
{
    /// <summary>
    /// Repository for the turnover report. It keeps the client's branch connection data, while the
    /// base class supplies ConnectionString and LanguageId, which are used for the configuration
    /// lookup and the choice of display names.
    /// </summary>
    public class TurnOverReportRepository: BaseRepository
    {

        /// <summary>
        /// Client code passed to every BranchRepository created here, together with
        /// _clientConnectionString.
        /// </summary>
        private readonly string _clientCode;
        /// <summary>
        /// Used only to build BranchRepository instances. The payroll data itself is reached
        /// through each branch's own server and database names.
        /// </summary>
        private readonly string _clientConnectionString;
        /// <summary>
        /// connectionString goes to the base class and is later used by DtBeginDate to read the
        /// configuration parameter. clientConnectionString and clientCode are kept for branch
        /// lookups.
        /// </summary>
        public TurnOverReportRepository(string clientConnectionString, string connectionString, string clientCode, Models.Base.Languages languageId) : base(connectionString, languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;

        }
        #region Helper Function


        /// <summary>
        /// Reads the central departments and their display names from the payroll database of the
        /// given branch. GetTurnOverReport calls it with the first branch only, so that branch's
        /// departments become the rows of the whole report.
        /// </summary>
        private List<TurnOverReportModel> GetCentralDepartments(int branchCode)
        {
            var branches = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            // The branch record supplies the payroll server and database names used in the
            // connection string below.
            var branch = branches.GetById(branchCode);
            // The connection string is built from the branch's PayrollServerName and
            // PayrollDataBaseName plus the PayrollUserId and PayrollPassword app settings. The
            // other two helpers build theirs the same way.
            using (IDbConnection db = new SqlConnection("data source=" + branch.PayrollServerName + ";initial catalog=" + branch.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;"))
            {
                var strQry = new StringBuilder();
                // langCode receives LanguageId. When its value is 1 the Arabic_Name column is
                // returned, otherwise Name, both under the alias DepartmentName.
                strQry.AppendLine("select case when @langCode = 1 then cent.Arabic_Name else cent.Name end  as DepartmentName , cent.DepartmentCode  ");
                strQry.AppendLine("from  [dbo].[CentralDepartments] as cent");
                strQry.AppendLine("order by cent.DepartmentCode  ");
                try
                {
                    // Dapper maps result columns onto TurnOverReportModel properties by name, so
                    // the aliases DepartmentName and DepartmentCode must match the model.
                    return db.Query<TurnOverReportModel>(strQry.ToString(), new { langCode = LanguageId }).ToList();
                }
                catch (Exception)
                {
                    // Any failure yields an empty list instead of an exception, which leaves the
                    // report with no department rows.
                    return new List<TurnOverReportModel>();
                }
            }

        }
        /// <summary>
        /// Counts active employees per central department for one branch from the month's employee
        /// table. These counts are the denominator for every percentage in the report.
        /// </summary>
        private List<TurnOverReportModel> GetActiveTurnOver(BranchModel branchModel, int year, int month)
        {
            using (IDbConnection db = new SqlConnection("data source=" + branchModel.PayrollServerName + ";initial catalog=" + branchModel.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;"))
            {
                var strQry = new StringBuilder();
                strQry.AppendLine("select  count (emp.EmployeeCode) as Activecount, cent.DepartmentCode  ");
                strQry.AppendLine("from  [dbo].[CentralDepartments] as cent");
                strQry.AppendLine("left outer join Departments on cent.DepartmentCode=Departments.CentralCode");
                // The table name is built from the year and the zero-padded month, so year 2024
                // and month 3 read X_Employees202403. If that table is missing the query fails and
                // the catch below returns an empty list.
                strQry.AppendLine("left outer join X_Employees" + year + month.ToString("00") + "  as Emp on Emp.DepartmentCode = Departments.DepartmentCode");
                // The filter applies to the joined employee row, so a department with no active
                // employee produces no row here, and later lookups for it find nothing.
                strQry.AppendLine("where Emp.Active=1");
                strQry.AppendLine("group by cent.DepartmentCode");
                strQry.AppendLine("order by cent.DepartmentCode");
                try
                {
                    return db.Query<TurnOverReportModel>(strQry.ToString()).ToList();
                }
                catch (Exception)
                {
                    // An empty list makes every active total for the branch 0, so no percentage is
                    // written for it.
                    return new List<TurnOverReportModel>();
                }
            }

        }
        /// <summary>
        /// Counts resignations per central department between beginDate and endDate for one branch.
        /// It reads the Employees table rather than the monthly table and splits the counts by the
        /// Hirable flag.
        /// </summary>
        private List<TurnOverReportModel> GetDepartmentTurnOverReport(DateTime beginDate, DateTime endDate, BranchModel branchModel)
        {
            using (IDbConnection db = new SqlConnection("data source=" + branchModel.PayrollServerName + ";initial catalog=" + branchModel.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;"))
            {
                var strQry = new StringBuilder();
                // Because rows are grouped by Hirable, each row carries one count. Rows with
                // Hirable 0 fill VoluResignationCount and rows with Hirable 1 fill
                // InvoluResignationCount, and COALESCE sets the other column to 0.
                strQry.AppendLine("select COALESCE( case when Emp.Hirable=0 then count (emp.EmployeeCode)end,0) as VoluResignationCount ,COALESCE(case when Emp.Hirable=1 then count (emp.EmployeeCode)end ,0)as InvoluResignationCount,cent.DepartmentCode  ");
                strQry.AppendLine("from  [dbo].[CentralDepartments] as cent");
                strQry.AppendLine("left outer join Departments on cent.DepartmentCode=Departments.CentralCode");
                strQry.AppendLine("left outer join Employees as Emp on Emp.DepartmentCode = Departments.DepartmentCode");
                // BETWEEN includes both bounds, which come from DtBeginDate.
                strQry.AppendLine("where Emp.ResignationDate between @BeginDate and @EndDate ");
                strQry.AppendLine("group by Emp.Hirable,cent.DepartmentCode  ");
                strQry.AppendLine("order by cent.DepartmentCode ");
                try
                {
                    return db.Query<TurnOverReportModel>(strQry.ToString(), new { BeginDate = beginDate, EndDate = endDate }).ToList();
                }
                catch (Exception)
                {
                    // On failure the branch shows no resignations, and all its totals stay 0.
                    return new List<TurnOverReportModel>();
                }
            }

        }

        #endregion

        /// <summary>
        /// Fills up to five numbered branch columns from the first five entries of branchCodesLst,
        /// and codes after the fifth are never read. The first code must exist, because it is read
        /// before any count check and decides which department rows exist.
        /// </summary>
        public List<TurnOverDepartmentReportModel> GetTurnOverReport(int pYear, int period, List<int> branchCodesLst)
        {
            // The same window is used for all branches. pYear and period pick the month, and the
            // end date comes back through the out parameter.
            var dtBeginPeriod = DtBeginDate(pYear, period, out var dtEndDate);
            var turnOverDepartmentReport = new List<TurnOverDepartmentReportModel>();
            // Departments found only in another branch's database get no row, since every later
            // match is by DepartmentCode against this list.
            var centralDepartments = GetCentralDepartments(branchCodesLst[0]);
            var branches = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            for (var i = 0; i < centralDepartments.Count; i++)
            {
                // For period 3 and year 2024, DateValue reads "CS Employees Turn Over 03-2024",
                // and it is the same on every row.
                var turnOverDepartmentReportModel = new TurnOverDepartmentReportModel()
                {
                    DateValue = "CS Employees Turn Over " + period.ToString("00") + "-" + pYear,
                    DepartmentCode = centralDepartments[i].DepartmentCode,
                    DepartmentName = centralDepartments[i].DepartmentName
                };
                turnOverDepartmentReport.Add(turnOverDepartmentReportModel);
            }

            // Each numbered slot keeps its branch record and both query results, so the second
            // loop can match them per department after all queries have run. A slot's values are
            // replaced only when its count check below passes.
            var branch1 = new BranchModel();
            var departmentTurnOverReport1 = new List<TurnOverReportModel>();
            var activeTurnOver1 = new List<TurnOverReportModel>();

            var branch2 = new BranchModel();
            var departmentTurnOverReport2 = new List<TurnOverReportModel>();
            var activeTurnOver2 = new List<TurnOverReportModel>();

            var branch3 = new BranchModel();
            var departmentTurnOverReport3 = new List<TurnOverReportModel>();
            var activeTurnOver3 = new List<TurnOverReportModel>();

            var branch4 = new BranchModel();
            var departmentTurnOverReport4 = new List<TurnOverReportModel>();
            var activeTurnOver4 = new List<TurnOverReportModel>();

            var branch5 = new BranchModel();
            var departmentTurnOverReport5 = new List<TurnOverReportModel>();
            var activeTurnOver5 = new List<TurnOverReportModel>();


            // Slot 1 uses the first code. For example, 3 involuntary resignations over 120 active
            // employees give Math.Round(3.0 / 120 * 100, 2) = 2.5.
            if (branchCodesLst.Any())
            {
                branch1 = branches.GetById(branchCodesLst[0]);

                departmentTurnOverReport1 = GetDepartmentTurnOverReport(dtBeginPeriod, dtEndDate, branch1);
                activeTurnOver1 = GetActiveTurnOver(branch1, pYear, period);
                // Summing the active counts of all departments gives the denominator for the
                // branch-wide percentages.
                var totalActiveCount = activeTurnOver1.Select(p => p.Activecount).Sum();

                // These two sums are resignation counts across all of the branch's departments,
                // and they become percentages below.
                var totalInvoluResigPercent = departmentTurnOverReport1.Select(p => p.InvoluResignationCount).Sum();
                var totalVoluResigPercent = departmentTurnOverReport1.Select(p => p.VoluResignationCount).Sum();
                // A percentage is only written when the resignation total and the active total are
                // above zero. Otherwise the field keeps its default value.
                if (totalInvoluResigPercent > 0 && totalActiveCount > 0)
                {
                    turnOverDepartmentReport[0].TotalInvoluResigPercent1 =
                        Math.Round((Convert.ToDouble(totalInvoluResigPercent) / totalActiveCount) * 100, 2);
                }

                if (totalVoluResigPercent > 0 && totalActiveCount > 0)
                {
                    turnOverDepartmentReport[0].TotalVoluResigPercent1 =
                        Math.Round((Convert.ToDouble(totalVoluResigPercent) / totalActiveCount) * 100, 2);
                }
            }

            // Slots 2 to 5 repeat the same steps for the second to fifth codes, and each writes
            // its own numbered Total fields on the first row.
            if (branchCodesLst.Count > 1)
            {
                branch2 = branches.GetById(branchCodesLst[1]);

                departmentTurnOverReport2 = GetDepartmentTurnOverReport(dtBeginPeriod, dtEndDate, branch2);
                activeTurnOver2 = GetActiveTurnOver(branch2, pYear, period);
                var totalActiveCount = activeTurnOver2.Select(p => p.Activecount).Sum();

                var totalInvoluResigPercent = departmentTurnOverReport2.Select(p => p.InvoluResignationCount).Sum();
                var totalVoluResigPercent = departmentTurnOverReport2.Select(p => p.VoluResignationCount).Sum();
                if (totalInvoluResigPercent > 0 && totalActiveCount > 0)
                {
                    turnOverDepartmentReport[0].TotalInvoluResigPercent2 =
                        Math.Round((Convert.ToDouble(totalInvoluResigPercent) / totalActiveCount) * 100, 2);
                }

                if (totalVoluResigPercent > 0 && totalActiveCount > 0)
                {
                    turnOverDepartmentReport[0].TotalVoluResigPercent2 =
                        Math.Round((Convert.ToDouble(totalVoluResigPercent) / totalActiveCount) * 100, 2);
                }
            }

            if (branchCodesLst.Count > 2)
            {
                branch3 = branches.GetById(branchCodesLst[2]);

                departmentTurnOverReport3 = GetDepartmentTurnOverReport(dtBeginPeriod, dtEndDate, branch3);
                activeTurnOver3 = GetActiveTurnOver(branch3, pYear, period);
                var totalActiveCount = activeTurnOver3.Select(p => p.Activecount).Sum();

                var totalInvoluResigPercent = departmentTurnOverReport3.Select(p => p.InvoluResignationCount).Sum();
                var totalVoluResigPercent = departmentTurnOverReport3.Select(p => p.VoluResignationCount).Sum();
                if (totalInvoluResigPercent > 0 && totalActiveCount > 0)
                {
                    turnOverDepartmentReport[0].TotalInvoluResigPercent3 =
                        Math.Round((Convert.ToDouble(totalInvoluResigPercent) / totalActiveCount) * 100, 2);
                }

                if (totalVoluResigPercent > 0 && totalActiveCount > 0)
                {
                    turnOverDepartmentReport[0].TotalVoluResigPercent3 =
                        Math.Round((Convert.ToDouble(totalVoluResigPercent) / totalActiveCount) * 100, 2);
                }
            }

            if (branchCodesLst.Count > 3)
            {
                branch4 = branches.GetById(branchCodesLst[3]);

                departmentTurnOverReport4 = GetDepartmentTurnOverReport(dtBeginPeriod, dtEndDate, branch4);
                activeTurnOver4 = GetActiveTurnOver(branch4, pYear, period);
                var totalActiveCount = activeTurnOver4.Select(p => p.Activecount).Sum();

                var totalInvoluResigPercent = departmentTurnOverReport4.Select(p => p.InvoluResignationCount).Sum();
                var totalVoluResigPercent = departmentTurnOverReport4.Select(p => p.VoluResignationCount).Sum();
                if (totalInvoluResigPercent > 0 && totalActiveCount > 0)
                {
                    turnOverDepartmentReport[0].TotalInvoluResigPercent4 =
                        Math.Round((Convert.ToDouble(totalInvoluResigPercent) / totalActiveCount) * 100, 2);
                }

                if (totalVoluResigPercent > 0 && totalActiveCount > 0)
                {
                    turnOverDepartmentReport[0].TotalVoluResigPercent4 =
                        Math.Round((Convert.ToDouble(totalVoluResigPercent) / totalActiveCount) * 100, 2);
                }
            }
            // Slot 5 is the last one, so a sixth or later code has no effect on the report.
            if (branchCodesLst.Count > 4)
            {
                branch5 = branches.GetById(branchCodesLst[4]);

                departmentTurnOverReport5 = GetDepartmentTurnOverReport(dtBeginPeriod, dtEndDate, branch5);
                activeTurnOver5 = GetActiveTurnOver(branch5, pYear, period);
                var totalActiveCount = activeTurnOver5.Select(p => p.Activecount).Sum();

                var totalInvoluResigPercent = departmentTurnOverReport5.Select(p => p.InvoluResignationCount).Sum();
                var totalVoluResigPercent = departmentTurnOverReport5.Select(p => p.VoluResignationCount).Sum();
                if (totalInvoluResigPercent > 0 && totalActiveCount > 0)
                {
                    turnOverDepartmentReport[0].TotalInvoluResigPercent5 =
                        Math.Round((Convert.ToDouble(totalInvoluResigPercent) / totalActiveCount) * 100, 2);
                }

                if (totalVoluResigPercent > 0 && totalActiveCount > 0)
                {
                    turnOverDepartmentReport[0].TotalVoluResigPercent5 =
                        Math.Round((Convert.ToDouble(totalVoluResigPercent) / totalActiveCount) * 100, 2);
                }
            }

            // Second pass over the department rows. For each slot that was filled, it sets the
            // branch name in the current language and the department's own percentages from that
            // branch's results.
            foreach (var branch in turnOverDepartmentReport)
            {
                if (branchCodesLst.Any())
                {
                    // English picks Name, and any other language picks NameAr.
                    branch.BranchName1 = LanguageId == Models.Base.Languages.English ? branch1.Name : branch1.NameAr;

                    // The resignation query can return two rows per department, one voluntary and
                    // one involuntary, so the rows matching the department are summed.
                    var data1 = departmentTurnOverReport1.Where(w => w.DepartmentCode == branch.DepartmentCode).GroupBy(w => w.DepartmentCode).Select(g => new TurnOverReportModel { DepartmentCode = g.Key, VoluResignationCount = g.Sum(p => p.VoluResignationCount), InvoluResignationCount = g.Sum(p => p.InvoluResignationCount) }).FirstOrDefault();

                    // The active query groups by DepartmentCode, so there is at most one row per
                    // department and FirstOrDefault takes it.
                    var activeData = activeTurnOver1.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode);
                    // total stays 0 when the department has no active row, and the percentages
                    // then keep their default values.
                    int total = 0;

                    if (activeData != null)
                    {
                        total = activeData.Activecount;
                    }

                    // Both percentages need a resignation match and a positive active count. For
                    // instance, 1 voluntary and 2 involuntary resignations against 40 active give
                    // VoluResigPercent1 = 2.5 and InvoluResigPercent1 = 5.
                    if (data1 != null && total > 0)
                    {
                        branch.InvoluResigPercent1 =
                              Math.Round((Convert.ToDouble(data1.InvoluResignationCount) / total) * 100, 2);
                        branch.VoluResigPercent1 =
                              Math.Round((Convert.ToDouble(data1.VoluResignationCount) / total) * 100, 2);

                    }
                }

                if (branchCodesLst.Count > 1)
                {
                    branch.BranchName2 = LanguageId == Models.Base.Languages.English ? branch2.Name : branch2.NameAr;
                    // Matched and summed in the same way as slot 1, so the separate Hirable rows
                    // add into one record.
                    var data2 = departmentTurnOverReport2.Where(w => w.DepartmentCode == branch.DepartmentCode).GroupBy(w => w.DepartmentCode).Select(g => new TurnOverReportModel { DepartmentCode = g.Key, VoluResignationCount = g.Sum(p => p.VoluResignationCount), InvoluResignationCount = g.Sum(p => p.InvoluResignationCount) }).FirstOrDefault();
                    var activeData = activeTurnOver2.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode);
                    int total = 0;

                    if (activeData != null)
                    {
                        total = activeData.Activecount;
                    }

                    if (data2 != null && total > 0)
                    {
                        branch.InvoluResigPercent2 =
                              Math.Round((Convert.ToDouble(data2.InvoluResignationCount) / total) * 100, 2);
                        branch.VoluResigPercent2 =
                              Math.Round((Convert.ToDouble(data2.VoluResignationCount) / total) * 100, 2);

                    }
                }

                if (branchCodesLst.Count > 2)
                {
                    branch.BranchName3 = LanguageId == Models.Base.Languages.English ? branch3.Name : branch3.NameAr;

                    var data3 = departmentTurnOverReport3.Where(w => w.DepartmentCode == branch.DepartmentCode).GroupBy(w => w.DepartmentCode).Select(g => new TurnOverReportModel { DepartmentCode = g.Key, VoluResignationCount = g.Sum(p => p.VoluResignationCount), InvoluResignationCount = g.Sum(p => p.InvoluResignationCount) }).FirstOrDefault();

                    var activeData = activeTurnOver3.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode);
                    int total = 0;

                    if (activeData != null)
                    {
                        total = activeData.Activecount;
                    }

                    if (data3 != null && total > 0)
                    {
                        branch.InvoluResigPercent3 =
                              Math.Round((Convert.ToDouble(data3.InvoluResignationCount) / total) * 100, 2);
                        branch.VoluResigPercent3 =
                              Math.Round((Convert.ToDouble(data3.VoluResignationCount) / total) * 100, 2);

                    }
                }

                if (branchCodesLst.Count > 3)
                {
                    branch.BranchName4 = LanguageId == Models.Base.Languages.English ? branch4.Name : branch4.NameAr;

                    var data4 = departmentTurnOverReport4.Where(w => w.DepartmentCode == branch.DepartmentCode).GroupBy(w => w.DepartmentCode).Select(g => new TurnOverReportModel { DepartmentCode = g.Key, VoluResignationCount = g.Sum(p => p.VoluResignationCount), InvoluResignationCount = g.Sum(p => p.InvoluResignationCount) }).FirstOrDefault();
                    var activeData = activeTurnOver4.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode);
                    int total = 0;

                    if (activeData != null)
                    {
                        total = activeData.Activecount;
                    }
                    if (data4 != null && total > 0)
                    {
                        branch.InvoluResigPercent4 =
                              Math.Round((Convert.ToDouble(data4.InvoluResignationCount) / total) * 100, 2);
                        branch.VoluResigPercent4 =
                              Math.Round((Convert.ToDouble(data4.VoluResignationCount) / total) * 100, 2);

                    }
                }

                if (branchCodesLst.Count > 4)
                {
                    branch.BranchName5 = LanguageId == Models.Base.Languages.English ? branch5.Name : branch5.NameAr;
                    var data5 = departmentTurnOverReport5.Where(w => w.DepartmentCode == branch.DepartmentCode).GroupBy(w => w.DepartmentCode).Select(g => new TurnOverReportModel { DepartmentCode = g.Key, VoluResignationCount = g.Sum(p => p.VoluResignationCount), InvoluResignationCount = g.Sum(p => p.InvoluResignationCount) }).FirstOrDefault();

                    var activeData = activeTurnOver5.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode);
                    int total = 0;

                    if (activeData != null)
                    {
                        total = activeData.Activecount;
                    }

                    if (data5 != null && total > 0)
                    {
                        branch.InvoluResigPercent5 =
                              Math.Round((Convert.ToDouble(data5.InvoluResignationCount) / total) * 100, 2);
                        branch.VoluResigPercent5 =
                              Math.Round((Convert.ToDouble(data5.VoluResignationCount) / total) * 100, 2);

                    }
                }
            }
            // Rows are in the order of the department query, by DepartmentCode, and the first row
            // also carries the branch-wide totals.
            return turnOverDepartmentReport;
        }
        /// <summary>
        /// Works out the reporting window for pYear and period from the WFStartPeriodTransaction
        /// configuration value. It returns the start date and sets dtEndDate to one day before the
        /// same day a month later.
        /// </summary>
        private DateTime DtBeginDate(int pYear, int period, out DateTime dtEndDate)
        {

            // The parameter is read through the base ConnectionString, not the client connection.
            BLL.Common.ConfigParameterRepository configParameterRep = new BLL.Common.ConfigParameterRepository(ConnectionString, LanguageId);
            // The value is used as a day of the month. A non-numeric value makes Convert.ToInt32
            // throw, and a day below 1 or past the month's length makes the DateTime constructor
            // throw.
            int startDate = Convert.ToInt32(configParameterRep.GetById("WFStartPeriodTransaction").ConfigValue);
            DateTime dtBeginDate;
            // Picks which month the window starts in: if the configured start day is after the
            // 1st, the window starts one month before the requested period, whatever the run
            // date. For example, with a start day of 20 and period 3/2024, the window runs
            // 20 Feb to 19 Mar.
            if (startDate > 1)
            {
                // AddMonths keeps the day where it can and otherwise clamps it to the month's last
                // day. A start day of 31 with period 3/2024 starts on 29 Feb and ends on 28 Mar.
                dtBeginDate = new DateTime(pYear, period, startDate).AddMonths(-1);
                // Ending one day before the next start means the windows of consecutive periods
                // meet without overlapping.
                dtEndDate = (dtBeginDate.AddMonths(1)).AddDays(-1);
            }
            else
            {
                // With a start day of 1 the window is the calendar month itself, so period 3/2024
                // runs from 1 Mar to 31 Mar.
                dtBeginDate = new DateTime(pYear, period, startDate);
                dtEndDate = (dtBeginDate.AddMonths(1)).AddDays(-1);
            }
            return dtBeginDate;
        }
    }
}
