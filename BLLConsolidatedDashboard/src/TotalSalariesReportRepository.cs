/*
 * Builds a salary report for each central department, comparing up to five branches side by side.
 * Each branch has its own payroll database, and its server and database names are looked up
 * through BranchRepository using the client connection string. The central departments of the
 * first branch make up the rows of the report. Each branch's totals are then matched to those rows
 * by department code and written into numbered slots 1 to 5. Any codes after the fifth in the list
 * are not queried. A failed query gives an empty list, which leaves that branch's numbers unset
 * and does not stop the report.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using BLL.Base;
using Dapper;
using Models.Base;
using Models.ConsolidatedDashboard;
using Models.DALTATOWebClients;
using BranchModel = Models.DALTATOWebClients.BranchModel;

namespace BLL.ConsolidatedDashboard
{
    public class TotalSalariesReportRepository : BaseRepository
    {
        #region Properties
        /// <summary>
        /// Used only to build the BranchRepository that finds each branch's payroll server and
        /// database.
        /// </summary>
        private readonly string _clientCode, _clientConnectionString;
        #endregion

        #region Construction

        /// <summary>
        /// connectionString goes to the base repository. clientConnectionString is kept for the
        /// branch lookups.
        /// </summary>
        public TotalSalariesReportRepository(string clientConnectionString, string connectionString, string clientCode, Languages languageId) : base(connectionString, languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
            
        }
        #endregion

        #region List

        /// <summary>
        /// Reads the central department list from the payroll database of the given branch. The
        /// name column is Arabic_Name when the language value cast to int is 1, and Name otherwise.
        /// </summary>
        private List<TotalSalariesReportModel> GetCentralDepartments(int branchCode)
        {
            BranchRepository BranchRepo = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            BranchModel branchModel = BranchRepo.GetById(branchCode);
            // The payroll user id and password come from the appSettings keys PayrollUserId and
            // PayrollPassword. The server and database come from the branch record.
            string EmployeeConnectionString = $"data source={branchModel.PayrollServerName};initial catalog={branchModel.PayrollDataBaseName};persist security info=True;user id={ConfigurationManager.AppSettings["PayrollUserId"]};password={ConfigurationManager.AppSettings["PayrollPassword"]}; MultipleActiveResultSets=True;App=EntityFramework;";

            try
            {
                using (IDbConnection Db = new SqlConnection(EmployeeConnectionString))
                {
                    StringBuilder sql = new StringBuilder();

                    sql.AppendLine("select case when @langCode = 1 then cent.Arabic_Name else cent.Name end  as DepartmentName , cent.DepartmentCode  ");
                    sql.AppendLine("from  [dbo].[CentralDepartments] as cent");
                    sql.AppendLine("order by cent.DepartmentCode  ");

                    return Db.Query<TotalSalariesReportModel>(sql.ToString(), //set langCode
                        new { langCode = (int)LanguageId }).ToList();
                }
            }
            catch (Exception)
            {
                // Any failure, whether in connecting or in the query, gives an empty list. The
                // calling report then has no rows at all.
                return new List<TotalSalariesReportModel>();
            }
        }

        /// <summary>
        /// Counts employees and sums TotalSalary for each central department in one branch's
        /// payroll database, for the given year and period.
        /// </summary>
        private List<TotalSalariesReportModel> GetDepartmentTotalSalariesReport(int pYear, int period, BranchModel branchModel, int employeeTypeCode)
        {
            string EmployeeConnectionString = $"data source={branchModel.PayrollServerName};initial catalog={branchModel.PayrollDataBaseName};persist security info=True;user id={ConfigurationManager.AppSettings["PayrollUserId"]};password={ConfigurationManager.AppSettings["PayrollPassword"]}; MultipleActiveResultSets=True;App=EntityFramework;";

            using (IDbConnection Db = new SqlConnection(EmployeeConnectionString))
            {
                StringBuilder sql = new StringBuilder();

                sql.AppendLine("select  count(Results.EmployeeCode) EmpCount ,sum(Results.TotalSalary) TotalSalaries ,case when @langCode = 1 then cent.Arabic_Name else cent.Name end  as DepartmentName , cent.DepartmentCode  ");
                sql.AppendLine("from  [dbo].[CentralDepartments] as cent");
                sql.AppendLine("left outer join Departments on cent.DepartmentCode=Departments.CentralCode");
                // The results table name is built from the year, as ResultNet followed by the year
                // digits. Only the period is sent as a query parameter.
                sql.AppendLine($"left outer join dbo.[ResultNet{pYear}] as Results on Results.DepartmentCode = Departments.DepartmentCode");
                sql.AppendLine("inner join Employees as emp  on emp.EmployeeCode=Results.EmployeeCode");
                sql.AppendLine("inner join Levels as lev on lev.LevelCode=emp.LevelCode");

                // A row also passes when its Period is null.
                sql.AppendLine("where (Results.Period=@Period or Period is null)");

                // An employeeTypeCode of 1 keeps levels with Manager=0 and 2 keeps Manager=1. Any
                // other value adds no filter, so both kinds of employee are counted.
                if (employeeTypeCode == 1)
                    sql.AppendLine("and lev.Manager=0");
                else if (employeeTypeCode == 2)
                    sql.AppendLine("and lev.Manager=1");

                // Period is part of the grouping, so one department can produce more than one row.
                // The matching step below uses only the first of them.
                sql.AppendLine("group by cent.Arabic_Name,cent.Name ,cent.DepartmentCode ,Period ");
                sql.AppendLine("order by cent.DepartmentCode  ");
                try
                {
                    return Db.Query<TotalSalariesReportModel>(sql.ToString(), //set langCode
                        new { langCode = (int)LanguageId, Period = period }).ToList();
                }
                catch (Exception)
                {
                    // The exception is handled inside the using block, so the connection is still
                    // disposed before the empty list is returned.
                    return new List<TotalSalariesReportModel>();
                }
            }
        }




        /// <summary>
        /// Produces one output row per central department of the first branch in branchCodesLst. An
        /// empty branch list gives an empty report. The order of branchCodesLst decides which
        /// numbered slot each branch fills.
        /// </summary>
        public List<TotalDepartmentSalariesReportModel> GetAllDepartmentTotalSalariesReport(int pYear,
            int period, List<int> branchCodesLst, int employeeTypeCode)
        {
            List<TotalDepartmentSalariesReportModel> lst = new List<TotalDepartmentSalariesReportModel>();


            //central department
            List<TotalSalariesReportModel> CentralDepartmentLst = branchCodesLst.Any()
                ? GetCentralDepartments(branchCodesLst[0])
                : new List<TotalSalariesReportModel>();
            // Only code and name are copied here. The per-branch counts and totals are filled in
            // later by department code.
            for (int i = 0; i < CentralDepartmentLst.Count; i++)
            {
                TotalDepartmentSalariesReportModel model = new TotalDepartmentSalariesReportModel();
                model.DepartmentCode = CentralDepartmentLst[i].DepartmentCode;
                model.DepartmentName = CentralDepartmentLst[i].DepartmentName;
                lst.Add(model);
            }

            BranchRepository BranchRepo = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);

            // Slots for branches that are not present keep these empty models and lists. Their
            // count checks below stop them from ever being read.
            BranchModel branchModel1 = new BranchModel();
            List<TotalSalariesReportModel> TotalSalariesLst1 = new List<TotalSalariesReportModel>();

            BranchModel branchModel2 = new BranchModel();
            List<TotalSalariesReportModel> TotalSalariesLst2 = new List<TotalSalariesReportModel>();

            BranchModel branchModel3 = new BranchModel();
            List<TotalSalariesReportModel> TotalSalariesLst3 = new List<TotalSalariesReportModel>();

            BranchModel branchModel4 = new BranchModel();
            List<TotalSalariesReportModel> TotalSalariesLst4 = new List<TotalSalariesReportModel>();

            BranchModel branchModel5 = new BranchModel();
            List<TotalSalariesReportModel> TotalSalariesLst5 = new List<TotalSalariesReportModel>();


            if (branchCodesLst.Any())
            {
                // The first branch is looked up again here, separately from the lookup already
                // done inside GetCentralDepartments.
                branchModel1 = BranchRepo.GetById(branchCodesLst[0]);
                TotalSalariesLst1 = GetDepartmentTotalSalariesReport(pYear, period, branchModel1, employeeTypeCode);
            }
            if (branchCodesLst.Count > 1)
            {
                branchModel2 = BranchRepo.GetById(branchCodesLst[1]);
                TotalSalariesLst2 = GetDepartmentTotalSalariesReport(pYear, period, branchModel2, employeeTypeCode);
            }
            if (branchCodesLst.Count > 2)
            {
                branchModel3 = BranchRepo.GetById(branchCodesLst[2]);
                TotalSalariesLst3 = GetDepartmentTotalSalariesReport(pYear, period, branchModel3, employeeTypeCode);
            }
            if (branchCodesLst.Count > 3)
            {
                branchModel4 = BranchRepo.GetById(branchCodesLst[3]);
                TotalSalariesLst4 = GetDepartmentTotalSalariesReport(pYear, period, branchModel4, employeeTypeCode);
            }
            if (branchCodesLst.Count > 4)
            {
                branchModel5 = BranchRepo.GetById(branchCodesLst[4]);
                TotalSalariesLst5 = GetDepartmentTotalSalariesReport(pYear, period, branchModel5, employeeTypeCode);
            }

            // Each branch fills its own slot on every row. Example: with codes {7, 9}, the branch
            // with code 7 fills BranchName1, EmpCountB1 and TotalSalariesB1, the branch with code
            // 9 fills slot 2, and slots 3 to 5 keep their default values.
            foreach (var branch in lst)
            {
                if (branchCodesLst.Any())
                {
                    // Uses the English name only for English and NameAr for every other language.
                    // The first file instead tests for Arabic.
                    branch.BranchName1 = LanguageId == Languages.English ? branchModel1.Name : branchModel1.NameAr;
                    var branch1 = TotalSalariesLst1.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode);

                    // A department missing from this branch's results keeps its default count and
                    // total for this slot.
                    if (branch1 != null)
                    {
                        branch.EmpCountB1 = branch1.EmpCount;
                        branch.TotalSalariesB1 = branch1.TotalSalaries;
                    }
                }
                if (branchCodesLst.Count > 1)
                {
                    branch.BranchName2 = LanguageId == Languages.English ? branchModel2.Name : branchModel2.NameAr;

                    var branch2 = TotalSalariesLst2.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode);

                    if (branch2 != null)
                    {
                        branch.EmpCountB2 = branch2.EmpCount;
                        branch.TotalSalariesB2 = branch2.TotalSalaries;
                    }
                }
                if (branchCodesLst.Count > 2)
                {
                    branch.BranchName3 = LanguageId == Languages.English ? branchModel3.Name : branchModel3.NameAr;

                    var branch3 = TotalSalariesLst3.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode);

                    if (branch3 != null)
                    {
                        branch.EmpCountB3 = branch3.EmpCount;
                        branch.TotalSalariesB3 = branch3.TotalSalaries;
                    }
                }
                if (branchCodesLst.Count > 3)
                {
                    branch.BranchName4 = LanguageId == Languages.English ? branchModel4.Name : branchModel4.NameAr;

                    var branch4 = TotalSalariesLst4.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode);

                    if (branch4 != null)
                    {
                        branch.EmpCountB4 = branch4.EmpCount;
                        branch.TotalSalariesB4 = branch4.TotalSalaries;
                    }
                }
                if (branchCodesLst.Count > 4)
                {
                    branch.BranchName5 = LanguageId == Languages.English ? branchModel5.Name : branchModel5.NameAr;

                    var branch5 = TotalSalariesLst5.FirstOrDefault(w => w.DepartmentCode == branch.DepartmentCode);

                    if (branch5 != null)
                    {
                        branch.EmpCountB5 = branch5.EmpCount;
                        branch.TotalSalariesB5 = branch5.TotalSalaries;
                    }
                }
            }

            return lst;
        }
        #endregion
    }
}
