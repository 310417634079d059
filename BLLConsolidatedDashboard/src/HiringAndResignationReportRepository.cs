/*
 * Builds a per-department report of hirings and resignations across up to five branches. The
 * public method loads each branch record through BranchRepository and runs one grouped query per
 * branch on that branch's payroll connection. It then takes the first branch's department list as
 * the row set and fills numbered column slots from every branch's results, matched by department
 * code. The only state involved is the two constructor fields, used for the branch lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using BLL.Base;
using Dapper;
using Models.Base;
using Models.ConsolidatedDashboard;
using BranchModel = Models.DALTATOWebClients.BranchModel;

namespace BLL.ConsolidatedDashboard
{
    /// <summary>
    /// The hirings and resignations report: per central department, the employees hired and
    /// resigned between two dates in up to five branches, each read from the branch's payroll
    /// database.
    /// </summary>
    public class HiringAndResignationReportRepository : BaseRepository
    {
        /// <summary>
        /// Both fields are used only to build the BranchRepository; the payroll queries run on each
        /// branch's own PayrollAppConnection.
        /// </summary>
        private readonly string _clientCode;
        private readonly string _clientConnectionString;

        public HiringAndResignationReportRepository(string clientConnectionString, string connectionString, string clientCode, Languages languageId)
            : base(connectionString, languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
        }

        /// <summary>
        /// One row per central department of the first branch; column set n belongs to the n-th
        /// branch of the list, and codes past the fifth are not read. employeeTypeCode 1 counts
        /// only non-managers, 2 only managers, any other value everyone.
        /// </summary>
        public List<HiringAndResignationReportModel> GetHiringAndResignationReport(DateTime fromDate, DateTime toDate, List<int> branchCodesLst, int employeeTypeCode)
        {
            var report = new List<HiringAndResignationReportModel>();
            // An empty list returns an empty report before any database access. A null list throws
            // here, because Any needs a sequence.
            if (!branchCodesLst.Any())
            {
                return report;
            }

            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            // Take keeps the list order, so slot n always matches the n-th code. A repeated code
            // fills two slots with the same branch.
            var branches = branchCodesLst.Take(5).Select(branchRepository.GetById).ToList();
            var branchRows = branches.Select(branch => GetDepartmentHiringAndResignation(fromDate, toDate, branch, employeeTypeCode)).ToList();

            // Rows come only from the first branch. If its query fails and returns an empty list,
            // the report is empty even when later branches succeeded. Departments that only later
            // branches return get no row.
            foreach (var department in branchRows[0])
            {
                var row = new HiringAndResignationReportModel
                {
                    DateValue = fromDate.ToString("yyyy-MM-dd") + " - " + toDate.ToString("yyyy-MM-dd"),
                    DepartmentCode = department.DepartmentCode,
                    DepartmentName = department.DepartmentName
                };
                for (var i = 0; i < branches.Count; i++)
                {
                    // English shows the branch's Name; every other language shows NameAr.
                    var branchName = LanguageId == Languages.English ? branches[i].Name : branches[i].NameAr;
                    // A department missing from this branch's result gets a newly constructed
                    // model, so its counts keep their default values.
                    var counts = branchRows[i].FirstOrDefault(w => w.DepartmentCode == department.DepartmentCode) ?? new HiringAndResignationModel();
                    // Slots are numbered from 1, so index 0 fills the BranchName1 column set.
                    SetBranchColumns(row, i + 1, branchName, counts.HiringCount, counts.ResignationCount);
                }
                report.Add(row);
            }
            return report;
        }

        /// <summary>
        /// Hirings and resignations between the two dates (both included) per central department of
        /// one branch. A database error gives an empty list, so that branch shows no figures.
        /// </summary>
        private List<HiringAndResignationModel> GetDepartmentHiringAndResignation(DateTime fromDate, DateTime toDate, BranchModel branchModel, int employeeTypeCode)
        {
            using (IDbConnection db = new SqlConnection(branchModel.PayrollAppConnection))
            {
                var sql = new StringBuilder();
                sql.AppendLine("select case when @langCode = 1 then cent.Arabic_Name else cent.Name end as DepartmentName, cent.DepartmentCode,");
                // The CASE has no ELSE, so out-of-range dates give null, and COUNT skips nulls.
                // BETWEEN includes both ends, and the arguments are passed as .Date, which drops
                // their time part.
                sql.AppendLine("count(case when emp.HiringDate between @FromDate and @ToDate then 1 end) as HiringCount,");
                sql.AppendLine("count(case when emp.ResignationDate between @FromDate and @ToDate then 1 end) as ResignationCount");
                sql.AppendLine("from [dbo].[CentralDepartments] as cent");
                sql.AppendLine("left outer join Departments on cent.DepartmentCode=Departments.CentralCode");
                sql.AppendLine("left outer join Employees as emp on emp.DepartmentCode = Departments.DepartmentCode");
                sql.AppendLine("left outer join Levels as lev on lev.LevelCode=emp.LevelCode");
                // For types 1 or 2, rows whose left joins found no level have a null Manager and
                // fail this test. Type 2 keeps Manager = 1, and type 1 keeps Manager = 0. A
                // department with no matching employee then drops out of that branch's result.
                sql.AppendLine("where (@EmployeeTypeCode not in (1, 2) or lev.Manager = case when @EmployeeTypeCode = 2 then 1 else 0 end)");
                sql.AppendLine("group by cent.Arabic_Name, cent.Name, cent.DepartmentCode");
                sql.AppendLine("order by cent.DepartmentCode");
                try
                {
                    // LanguageId is passed as its integer value; 1 selects Arabic_Name in the
                    // query.
                    return db.Query<HiringAndResignationModel>(sql.ToString(),
                        new { langCode = (int)LanguageId, FromDate = fromDate.Date, ToDate = toDate.Date, EmployeeTypeCode = employeeTypeCode }).ToList();
                }
                catch (Exception)
                {
                    return new List<HiringAndResignationModel>();
                }
            }
        }

        /// <summary>
        /// A slot outside 1 to 5 matches no case and leaves the row unchanged.
        /// </summary>
        private static void SetBranchColumns(HiringAndResignationReportModel row, int slot, string branchName, int hiringCount, int resignationCount)
        {
            switch (slot)
            {
                case 1: row.BranchName1 = branchName; row.HiringCount1 = hiringCount; row.ResignationCount1 = resignationCount; break;
                case 2: row.BranchName2 = branchName; row.HiringCount2 = hiringCount; row.ResignationCount2 = resignationCount; break;
                case 3: row.BranchName3 = branchName; row.HiringCount3 = hiringCount; row.ResignationCount3 = resignationCount; break;
                case 4: row.BranchName4 = branchName; row.HiringCount4 = hiringCount; row.ResignationCount4 = resignationCount; break;
                case 5: row.BranchName5 = branchName; row.HiringCount5 = hiringCount; row.ResignationCount5 = resignationCount; break;
            }
        }
    }
}
