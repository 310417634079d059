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
    /// The monthly cost report: per central department, the employees, total salaries and the
    /// company's social insurance share of a payroll month in up to five branches, each read from
    /// the branch's payroll results (table ResultNet of the year).
    /// </summary>
    public class EmployeeMonthlyCostReportRepository : BaseRepository
    {
        private readonly string _clientCode;
        private readonly string _clientConnectionString;

        public EmployeeMonthlyCostReportRepository(string clientConnectionString, string connectionString, string clientCode, Languages languageId)
            : base(connectionString, languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
        }

        /// <summary>
        /// One row per central department of the first branch; column set n belongs to the n-th
        /// branch of the list, and codes past the fifth are not read. The cost of a branch is its
        /// total salaries plus the company's share. employeeTypeCode 1 counts only non-managers, 2
        /// only managers, any other value everyone.
        /// </summary>
        public List<EmployeeMonthlyCostReportModel> GetEmployeeMonthlyCostReport(int pYear, int period, List<int> branchCodesLst, int employeeTypeCode)
        {
            var report = new List<EmployeeMonthlyCostReportModel>();
            if (!branchCodesLst.Any())
            {
                return report;
            }

            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branches = branchCodesLst.Take(5).Select(branchRepository.GetById).ToList();
            var branchRows = branches.Select(branch => GetDepartmentMonthlyCost(pYear, period, branch, employeeTypeCode)).ToList();

            foreach (var department in branchRows[0])
            {
                var row = new EmployeeMonthlyCostReportModel
                {
                    DateValue = period.ToString("00") + "-" + pYear,
                    DepartmentCode = department.DepartmentCode,
                    DepartmentName = department.DepartmentName
                };
                for (var i = 0; i < branches.Count; i++)
                {
                    var branchName = LanguageId == Languages.English ? branches[i].Name : branches[i].NameAr;
                    var cost = branchRows[i].FirstOrDefault(w => w.DepartmentCode == department.DepartmentCode) ?? new EmployeeMonthlyCostModel();
                    SetBranchColumns(row, i + 1, branchName, cost);
                }
                report.Add(row);
            }
            return report;
        }

        /// <summary>
        /// Employees, total salaries and company share of the month per central department of one
        /// branch. A database error (for example no results table for the year) gives an empty list.
        /// </summary>
        private List<EmployeeMonthlyCostModel> GetDepartmentMonthlyCost(int pYear, int period, BranchModel branchModel, int employeeTypeCode)
        {
            using (IDbConnection db = new SqlConnection(branchModel.PayrollAppConnection))
            {
                var sql = new StringBuilder();
                sql.AppendLine("select case when @langCode = 1 then cent.Arabic_Name else cent.Name end as DepartmentName, cent.DepartmentCode,");
                sql.AppendLine("count(Results.EmployeeCode) as EmpCount, isnull(sum(Results.TotalSalary),0) as TotalSalaries, isnull(sum(Results.BasicCompanyShare),0) as CompanyShare");
                sql.AppendLine("from [dbo].[CentralDepartments] as cent");
                sql.AppendLine("left outer join Departments on cent.DepartmentCode=Departments.CentralCode");
                sql.AppendLine($"left outer join dbo.[ResultNet{pYear}] as Results on Results.DepartmentCode = Departments.DepartmentCode and Results.Period=@Period");
                sql.AppendLine("left outer join Employees as emp on emp.EmployeeCode=Results.EmployeeCode");
                sql.AppendLine("left outer join Levels as lev on lev.LevelCode=emp.LevelCode");
                sql.AppendLine("where (@EmployeeTypeCode not in (1, 2) or lev.Manager = case when @EmployeeTypeCode = 2 then 1 else 0 end)");
                sql.AppendLine("group by cent.Arabic_Name, cent.Name, cent.DepartmentCode");
                sql.AppendLine("order by cent.DepartmentCode");
                try
                {
                    return db.Query<EmployeeMonthlyCostModel>(sql.ToString(),
                        new { langCode = (int)LanguageId, Period = period, EmployeeTypeCode = employeeTypeCode }).ToList();
                }
                catch (Exception)
                {
                    return new List<EmployeeMonthlyCostModel>();
                }
            }
        }

        private static void SetBranchColumns(EmployeeMonthlyCostReportModel row, int slot, string branchName, EmployeeMonthlyCostModel cost)
        {
            var totalCost = cost.TotalSalaries + cost.CompanyShare;
            switch (slot)
            {
                case 1: row.BranchName1 = branchName; row.EmpCountB1 = cost.EmpCount; row.TotalSalariesB1 = cost.TotalSalaries; row.CompanyShareB1 = cost.CompanyShare; row.TotalCostB1 = totalCost; break;
                case 2: row.BranchName2 = branchName; row.EmpCountB2 = cost.EmpCount; row.TotalSalariesB2 = cost.TotalSalaries; row.CompanyShareB2 = cost.CompanyShare; row.TotalCostB2 = totalCost; break;
                case 3: row.BranchName3 = branchName; row.EmpCountB3 = cost.EmpCount; row.TotalSalariesB3 = cost.TotalSalaries; row.CompanyShareB3 = cost.CompanyShare; row.TotalCostB3 = totalCost; break;
                case 4: row.BranchName4 = branchName; row.EmpCountB4 = cost.EmpCount; row.TotalSalariesB4 = cost.TotalSalaries; row.CompanyShareB4 = cost.CompanyShare; row.TotalCostB4 = totalCost; break;
                case 5: row.BranchName5 = branchName; row.EmpCountB5 = cost.EmpCount; row.TotalSalariesB5 = cost.TotalSalaries; row.CompanyShareB5 = cost.CompanyShare; row.TotalCostB5 = totalCost; break;
            }
        }
    }
}
