using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using BLL.Base;
using BLL.ConsolidatedDashboard.Payroll;
using BLL.ConsolidatedDashboard.Personnel;
using Dapper;
using Models.Base;
using Models.ConsolidatedDashboard;
using Models.ConsolidatedDashboard.Payroll;

namespace BLL.ConsolidatedDashboard
{
    /// <summary>
    /// The quick queries of the consolidated dashboard: the branch figures of its charts and
    /// reports on demand, for the chosen branches, central organisation unit and payroll month.
    /// Everything is read from the client database and each branch's payroll database.
    /// </summary>
    public class QuickQueryRepository : BaseRepository
    {
        private readonly string _clientCode;

        public QuickQueryRepository(string clientConnectionString, string clientCode, Languages languageId)
            : base(clientConnectionString, languageId)
        {
            _clientCode = clientCode;
        }

        public List<ChartModel> GetEmployeeDistributionStatistics(List<int> srchBranches, string divisionCode, string departmentCode, string sectionCode, string countryCode)
        {
            return new EmployeeDistributionRepository(ConnectionString, ConnectionString, _clientCode, LanguageId)
                .GetEmployeeDistributionStatistics(srchBranches, divisionCode, departmentCode, sectionCode, null, countryCode);
        }

        /// <summary>
        /// Per branch, the attendance days (vacation code 0) of the active employees of the
        /// central unit in the month's attendance table (TimeAttend plus year and month), with each
        /// branch's share of the total. A branch whose table or database can't be read is left out.
        /// </summary>
        public List<ChartModel> GetDailyAttandance(List<int> srchBranches, string divisionCode, string departmentCode, string sectionCode, int pYear, int? period, string countryCode)
        {
            var branches = new BranchRepository(ConnectionString, _clientCode, LanguageId).GetBranchesByIds(srchBranches);
            var result = new List<ChartModel>();
            foreach (var branch in branches)
            {
                try
                {
                    using (IDbConnection db = new SqlConnection(branch.PayrollAppConnection))
                    {
                        var sql = new StringBuilder();
                        sql.AppendLine("SELECT count(tim.EmployeeCode)");
                        sql.AppendLine($"FROM TimeAttend{pYear}{period.GetValueOrDefault():00} as tim");
                        sql.AppendLine("inner join Employees emp on emp.EmployeeCode=tim.EmployeeCode");
                        sql.AppendLine("where tim.VacationCode=0");
                        sql.AppendLine(GetCentralUnitCondition(divisionCode, departmentCode, sectionCode, out var centralCode));
                        sql.AppendLine(GetActiveConditionString(countryCode, "emp"));
                        var count = db.Query<int?>(sql.ToString(), new { CentralCode = centralCode }).FirstOrDefault() ?? 0;
                        result.Add(new ChartModel
                        {
                            category = LanguageId == Languages.English ? branch.Name : branch.NameAr,
                            count = count,
                            FieldCode = branch.BranchCode,
                            color = branch.BranchColor
                        });
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            var total = result.Sum(p => p.count);
            result.ForEach(p => p.value = p.count > 0 ? Math.Round(p.count / total, 2) : 0);
            return result;
        }

        public List<ChartModel> GetEmployeesCostDistributionStatistics(List<int> srchBranches, string divisionCode, string departmentCode, string sectionCode, int pYear, int? period, string countryCode)
        {
            return new EmployeesCostDistributionRepository(ConnectionString, ConnectionString, _clientCode, LanguageId)
                .GetEmployeesCostDistributionStatistics(srchBranches, divisionCode, departmentCode, sectionCode, null, pYear, period, countryCode);
        }

        /// <summary>
        /// Per branch, the service charge percentages of the year's month (every month of the year
        /// when no month is given), from the branch's Offset12 table.
        /// </summary>
        public List<ServiceChargeRatesModel> GetServiceChargeRates(List<int> srchBranches, int pYear, int? period, string countryCode)
        {
            var branches = new BranchRepository(ConnectionString, _clientCode, LanguageId).GetBranchesByIds(srchBranches);
            var result = new List<ServiceChargeRatesModel>();
            foreach (var branch in branches)
            {
                try
                {
                    using (IDbConnection db = new SqlConnection(branch.PayrollAppConnection))
                    {
                        var rates = db.Query<ServiceChargeRatesModel>(
                            "SELECT src.[PYear], src.[Period], src.[PerForG], src.[PerForNG] from [dbo].[Offset12] src where src.PYear = @year and (@period is null or src.Period = @period) order by src.Period",
                            new { year = pYear, period }).ToList();
                        rates.ForEach(p => p.BranchName = LanguageId == Languages.English ? branch.Name : branch.NameAr);
                        result.AddRange(rates);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
            return result;
        }

        public List<ContractEmployeeStatisticsModel> ContractEmployeeStatistics(List<int> srchBranches, int pYear, int? period)
        {
            return new EmployeeContractRepository(ConnectionString, ConnectionString, _clientCode, LanguageId)
                .GetAllContractEmployeeStatisticsReport(pYear, period, null, srchBranches);
        }

        /// <summary>
        /// Per branch, the active and resigned employees of the payroll month. The month's dates
        /// follow the period start day of the first branch's database.
        /// </summary>
        public List<ChartModel> GetEmployeeStatusStatistics(List<int> srchBranches, int pYear, int? period)
        {
            if (!srchBranches.Any())
            {
                return new List<ChartModel>();
            }
            var firstBranch = new BranchRepository(ConnectionString, _clientCode, LanguageId).GetById(srchBranches.First());
            return new EmployeeStatisticsRepository(ConnectionString, firstBranch.BranchAppConnection, _clientCode, LanguageId)
                .GetEmployeeStatistics(srchBranches, null, null, null, period.GetValueOrDefault(), pYear);
        }

        public List<EmployeeMonthlyCostReportModel> GetEmployeeMonthlyCostTotalSalaries(List<int> srchBranches, int pYear, int? period)
        {
            return new EmployeeMonthlyCostReportRepository(ConnectionString, ConnectionString, _clientCode, LanguageId)
                .GetEmployeeMonthlyCostReport(pYear, period.GetValueOrDefault(), srchBranches, 0);
        }

        /// <summary>
        /// The join and condition that keep the employees of the most specific central unit given
        /// (section, else department, else division); none keeps everyone.
        /// </summary>
        private static string GetCentralUnitCondition(string divisionCode, string departmentCode, string sectionCode, out string centralCode)
        {
            if (!string.IsNullOrEmpty(sectionCode))
            {
                centralCode = sectionCode;
                return "and emp.SectionCode in (select SectionCode from [dbo].[Sections] where Closed = 0 and CentralCode=@CentralCode)";
            }
            if (!string.IsNullOrEmpty(departmentCode))
            {
                centralCode = departmentCode;
                return "and emp.DepartmentCode in (select DepartmentCode from [dbo].[Departments] where Closed = 0 and CentralCode=@CentralCode)";
            }
            if (!string.IsNullOrEmpty(divisionCode))
            {
                centralCode = divisionCode;
                return "and emp.DivisionCode in (select DivisionCode from [dbo].[Divisions] where Closed = 0 and CentralCode=@CentralCode)";
            }
            centralCode = null;
            return string.Empty;
        }
    }
}
