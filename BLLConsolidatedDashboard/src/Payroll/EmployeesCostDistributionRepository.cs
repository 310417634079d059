/*
 * Sums LocalNet from each selected branch's yearly ResultNet table and returns the sums as chart
 * entries with each branch's share of the total. It also lists the underlying employees for one
 * branch. Both methods narrow to the most specific unit code given, checking position, then
 * section, then department, then division, and otherwise sum the whole table. The chosen code is
 * matched against that unit's CentralCode, and only open units count. An optional period restricts
 * rows to one period of the year, and an EG-or-HRStatus activity condition restricts employees.
 */
using BLL.Base;
using BLL.Common;
using Dapper;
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
    public class EmployeesCostDistributionRepository : BaseRepository
    {
        private readonly string _clientCode;
        private readonly string _clientConnectionString;
        public EmployeesCostDistributionRepository(string clientConnectionString, string connectionString, string clientCode, Languages languageId) : base(connectionString,
            languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
        }

        /// <summary>
        /// Returns one entry per branch whose query succeeded, including branches whose sum is
        /// zero, with count holding the sum and value the share. Branches that throw are skipped
        /// and left out of the total as well.
        /// </summary>
        public List<ChartModel> GetEmployeesCostDistributionStatistics(List<int> srchBranches, string divisionCode,
            string departmentCode,
            string sectionCode, string positionCode, int pYear, int? period, string countryCode = "EG")
        {
            var list = new List<ChartModel>();
            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);

            var branchList = branchRepository.GetBranchesByIds(srchBranches);
            var total = 0;
            var tempList = new List<ChartModel>();
            // code is declared outside the loop but reassigned on every pass from the same
            // arguments. When no unit code is given it stays empty, and the fallback query has no
            // @CentralCode, so the empty value goes unused.
            string code = "";
            
            // Chosen once, before the loop, because countryCode applies to every branch. It
            // defaults to EG.
            string strConditions = " and  emp.Active=1";
            if (countryCode != "EG")
            {
                strConditions = " and  emp.HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";
            }
            foreach (var item in branchList)
            {
                try
                {
                    var connectionString = item.PayrollDataBaseName;
                    var server = item.PayrollServerName;
                    var pwd = ConfigurationManager.AppSettings["PayrollPassword"];
                    var connection = "data source=" + server + ";initial catalog=" + connectionString +
                                     ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + pwd +
                                     "; MultipleActiveResultSets=True;App=EntityFramework;";
                    using (IDbConnection conn = new SqlConnection(connection))
                    {
                        var query = new StringBuilder();
                        // Precedence matters: with both a section and a department code, only the
                        // section is used. The coarser codes are ignored, not combined.
                        if (!string.IsNullOrEmpty(positionCode))
                        {
                            code = positionCode;
                            query.AppendLine("SELECT Sum(emp.LocalNet) as count");
                            query.AppendLine("from [dbo].[Positions] src");
                            // The yearly table is named from pYear. emp here is the ResultNet row,
                            // so the activity condition appended later tests Active or
                            // HRStatusCode on ResultNet's columns, not on Employees.
                            query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.PositionCode = src.PositionCode");
                            // A closed unit or an unknown CentralCode matches no rows, and SUM
                            // then returns NULL.
                            query.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");
                            // A null period makes this condition true for every row, so the sum
                            // covers the whole year.
                            query.AppendLine("and (@Period is null or emp.Period = @Period)");
                        }
                        else if (!string.IsNullOrEmpty(sectionCode))
                        {
                            code = sectionCode;
                            query.AppendLine("SELECT Sum(emp.LocalNet) as count");
                            query.AppendLine("from [dbo].[Sections] src");
                            query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.SectionCode = src.SectionCode");
                            query.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");
                            query.AppendLine("and (@Period is null or emp.Period = @Period)");
                        }
                        else if (!string.IsNullOrEmpty(departmentCode))
                        {
                            code = departmentCode;
                            query.AppendLine("SELECT Sum(emp.LocalNet) as count");
                            query.AppendLine("from [dbo].[Departments] src");
                            query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.DepartmentCode = src.DepartmentCode");
                            query.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");
                            query.AppendLine("and (@Period is null or emp.Period = @Period)");
                        }
                        else if (!string.IsNullOrEmpty(divisionCode))
                        {
                            code = divisionCode;
                            query.AppendLine("SELECT Sum(emp.LocalNet) as count");
                            query.AppendLine("from [dbo].[Divisions] src");
                            query.AppendLine($"Inner Join [dbo].[ResultNet{pYear}] emp on emp.DivisionCode = src.DivisionCode");
                            query.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");
                            query.AppendLine("and (@Period is null or emp.Period = @Period)");
                        }
                        else
                        {
                            query.AppendLine("SELECT Sum(emp.LocalNet) as count");
                            query.AppendLine($"from  [dbo].[ResultNet{pYear}] emp");
                            query.AppendLine("where (@Period is null or emp.Period = @Period)");
                        }
                        // The condition text begins with "and", so it attaches to whichever WHERE
                        // clause the chosen branch built.
                        query.AppendLine($"{strConditions}");
                        // A NULL sum arrives as a null int? and is counted as 0 in both total and
                        // the entry.
                        var values = conn.Query<int?>(query.ToString(), new { CentralCode = code, Period = period }).FirstOrDefault();
                        total += values ?? 0;
                        tempList.Add(new ChartModel()
                        {
                            category = LanguageId == Languages.Foreign ? item.Name : item.NameAr,
                            count = values ?? 0,
                            FieldCode = item.BranchCode,
                            color = item.BranchColor
                        });
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }

            // Shares are computed in a second pass because total is complete only after every
            // branch has been summed.
            foreach (var item in tempList)
            {
                // value is the branch's count divided by the total of all branches that succeeded,
                // rounded to two decimal places.
                item.value = Math.Round(item.count / total, 2);
                list.Add(item);
            }

            return list;

        }
        /// <summary>
        /// Lists code, names and LocalNet for the single branch search.BranchCode. It uses the same
        /// unit precedence, closed-unit rule, period and activity condition as the chart sum, so
        /// these are the rows that sum adds up. There is no catch, so a missing table or connection
        /// error reaches the caller.
        /// </summary>
        public List<EmployeeDashboardModel> GetEmployeeCostDistributionDetails(DashboardModelSearch search)
        {
            var employyesList = new List<EmployeeDashboardModel>();
            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branch = branchRepository.GetById(search.BranchCode);
            var pwd = ConfigurationManager.AppSettings["PayrollPassword"];
            var connectionstr = "data source=" + branch.PayrollServerName + ";initial catalog=" + branch.PayrollDataBaseName +
                   ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + pwd + "; MultipleActiveResultSets=True;App=EntityFramework;";
            string strConditions = " and  emp.Active=1";
            
            if (search.CountryCode != "EG")
            {
                strConditions = " and  emp.HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";
            }
            using (IDbConnection conn = new SqlConnection(connectionstr))
            {
                // Stays empty only in the fallback query, which has no @CentralCode.
                var code = "";
                var query = new StringBuilder();
                if (!string.IsNullOrEmpty(search.PositionCode))
                {
                    code = search.PositionCode;
                    query.AppendLine("SELECT");
                    query.Append("emp.EmployeeCode,").Append("emp.Name,").Append("emp.Arabic_Name,").AppendLine("");
                    query.AppendLine("emp.LocalNet");
                    query.AppendLine("from [dbo].[Positions] src");
                    query.AppendLine($"Inner Join [dbo].[ResultNet{search.PYear}] emp on emp.PositionCode = src.PositionCode");
                    // Returns one row per matching ResultNet row. With a null period, an employee
                    // can appear once for each period row they have in that year.
                    query.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode  and (@period is null or emp.Period = @period)");
                }
                else if (!string.IsNullOrEmpty(search.SectionCode))
                {
                    code = search.SectionCode;
                    query.AppendLine("SELECT");
                    query.Append("emp.EmployeeCode,").Append("emp.Name,").Append("emp.Arabic_Name,").AppendLine("");
                    query.AppendLine("emp.LocalNet");
                    query.AppendLine("from [dbo].[Sections] src");
                    query.AppendLine($"Inner Join [dbo].[ResultNet{search.PYear}] emp  on emp.SectionCode = src.SectionCode");
                    query.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode  and (@period is null or emp.Period = @period)");
                }
                else if (!string.IsNullOrEmpty(search.DepartmentCode))
                {
                    code = search.DepartmentCode;
                    query.AppendLine("SELECT");
                    query.Append("emp.EmployeeCode,").Append("emp.Name,").Append("emp.Arabic_Name,").AppendLine("");
                    query.AppendLine("emp.LocalNet");
                    query.AppendLine("from [dbo].[Departments] src");
                    query.AppendLine($"Inner Join [dbo].[ResultNet{search.PYear}] emp on emp.DepartmentCode = src.DepartmentCode");
                    query.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode  and (@period is null or emp.Period = @period)");
                }
                else if (!string.IsNullOrEmpty(search.DivisionCode))
                {
                    code = search.DivisionCode;
                    query.AppendLine("SELECT");
                    query.Append("emp.EmployeeCode,").Append("emp.Name,").Append("emp.Arabic_Name,").AppendLine("");
                    query.AppendLine("emp.LocalNet");
                    query.AppendLine("from [dbo].[Divisions] src");
                    query.AppendLine($"Inner Join [dbo].[ResultNet{search.PYear}] emp on emp.DivisionCode = src.DivisionCode");
                    query.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode  and (@period is null or emp.Period = @period)");
                }
                else
                {
                    query.AppendLine("SELECT");
                    query.Append("emp.EmployeeCode,").Append("emp.Name,").Append("emp.Arabic_Name,").AppendLine("");
                    query.AppendLine("emp.LocalNet");
                    query.AppendLine($"from  [dbo].[ResultNet{search.PYear}] emp ");
                    query.AppendLine("where  (@period is null or emp.Period = @period)");
                }
                query.AppendLine($"{strConditions}");
                // Dapper maps the selected columns onto EmployeeDashboardModel by name.
                var list = conn
                    .Query<EmployeeDashboardModel>(query.ToString(), new { CentralCode = code, Period = search.Period }).ToList();
                employyesList.AddRange(list);
            }
            return employyesList;
        }
    }
}
