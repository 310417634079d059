/*
 * Counts active employees per branch for a dashboard chart and lists the employees behind one
 * branch's figure. Both public methods look branches up through BranchRepository, using the client
 * connection string and code kept from construction. Each then opens a SQL Server connection to
 * that branch's own payroll database, built from the branch's server and database names plus a
 * user id and password from app settings. The same filter precedence applies in both: position
 * code over section, section over department, department over division, and with none set every
 * active employee is counted. Active status comes from the Active flag when the country code is
 * "EG" and from the HRStatus table otherwise.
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
    public class EmployeeDistributionRepository : BaseRepository
    {

        /// <summary>
        /// The client code and client connection string only feed BranchRepository lookups; the
        /// other connection string and the language go to BaseRepository, and LanguageId later
        /// picks English or Arabic branch names.
        /// </summary>
        private readonly string _clientCode;
        private readonly string _clientConnectionString;
        public EmployeeDistributionRepository(string clientConnectionString, string connectionString, string clientCode, Languages languageId)
           : base(connectionString, languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
        }

        /// <summary>
        /// Returns one chart entry per branch in srchBranches whose payroll database answered,
        /// including branches with zero matching employees. Each entry carries the branch's count
        /// and its share of the total across those branches. The org-unit codes are matched against
        /// the unit's CentralCode column, not against its own key column.
        /// </summary>
        public List<ChartModel> GetEmployeeDistributionStatistics(List<int> srchBranches, string divisionCode, string departmentCode, string sectionCode, string positionCode, string countryCode = "EG")
        {
            var srchStatistics = new List<ChartModel>();
            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branches = branchRepository.GetBranchesByIds(srchBranches);
            // total sums only the counts of branches whose query succeeded, so each share computed
            // after the loop is relative to the branches that appear in the result.
            var total = 0;
            var categories = new List<ChartModel>();
            // empCode stays empty when no org-unit filter is given; the unfiltered query then does
            // not reference the CentralCode parameter.
            var empCode = "";
            // Both variants start with " and", so they can follow any of the WHERE clauses built
            // below. The HRStatus variant counts employees whose status code is flagged HRActive=1
            // in that branch's database.
            var activeEmployeeStr = " and  emp.Active=1";
            if (countryCode != "EG")
            {
                activeEmployeeStr = " and  emp.HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";

            }
            foreach (var branch in branches)
            {
                // A failure for one branch, such as an unreachable server or a missing table, is
                // written to the console. That branch is then left out of the chart and of the
                // total, and the loop moves on to the next branch.
                try

                {
                    var PayrollDataBaseName = branch.PayrollDataBaseName;
                    var PayrollServerName = branch.PayrollServerName;
                    var payPass = ConfigurationManager.AppSettings["PayrollPassword"];


                    // Each branch has its own payroll server and database, so the connection
                    // string is rebuilt per branch, while the user id and password are the same
                    // app settings for all of them.
                    string connection = ("data source=" + PayrollServerName + ";initial catalog=" +
                                         PayrollDataBaseName +
                                         ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + payPass +
                                         "; MultipleActiveResultSets=True;App=EntityFramework;");
                    using (IDbConnection db = new SqlConnection(connection))
                    {
                        var sb = new StringBuilder();


                        // Only the most specific non-empty code is used: if positionCode and
                        // sectionCode are both set, the section is ignored. Closed = 0 limits the
                        // match to open units.
                        if (!string.IsNullOrEmpty(positionCode))
                        {
                            empCode = positionCode;
                            sb.AppendLine("SELECT Count(emp.EmployeeCode) as count");
                            sb.AppendLine("from [dbo].[Positions] src");
                            sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.PositionCode = src.PositionCode");
                            sb.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");
                        }
                        else if (!string.IsNullOrEmpty(sectionCode))
                        {
                            empCode = sectionCode;
                            sb.AppendLine("SELECT Count(emp.EmployeeCode) as count");
                            sb.AppendLine("from [dbo].[Sections] src");
                            sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.SectionCode = src.SectionCode");
                            sb.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");
                        }
                        else if (!string.IsNullOrEmpty(departmentCode))
                        {
                            empCode = departmentCode;
                            sb.AppendLine("SELECT Count(emp.EmployeeCode) as count");
                            sb.AppendLine("from [dbo].[Departments] src");
                            sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.DepartmentCode = src.DepartmentCode");
                            sb.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");
                        }
                        else if (!string.IsNullOrEmpty(divisionCode))
                        {
                            empCode = divisionCode;
                            sb.AppendLine("SELECT Count(emp.EmployeeCode) as count");
                            sb.AppendLine("from [dbo].[Divisions] src");
                            sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.DivisionCode = src.DivisionCode");
                            sb.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");

                        }
                        else
                        {
                            sb.AppendLine("SELECT Count(emp.EmployeeCode) as count");
                            sb.AppendLine("from [dbo].[Employees] as emp ");
                            // "where 1 = 1" gives the unfiltered query a WHERE clause, so the
                            // active-status condition appended next can begin with " and" as it
                            // does after the other branches.
                            sb.AppendLine("where 1 = 1 ");
                        }

                        sb.AppendLine(activeEmployeeStr);
                        // COUNT returns one row, so the result is normally non-null; the nullable
                        // type and the ?? 0 below still turn a missing row into zero for both the
                        // total and the entry.
                        var count = db.Query<int?>(sb.ToString(),
                            new
                            {
                                CentralCode = empCode
                            }).FirstOrDefault();

                        total += count ?? 0;
                        // The label follows the repository language: English uses the branch Name,
                        // any other language NameAr. FieldCode and color carry the branch code and
                        // colour along with the count.
                        categories.Add(new ChartModel
                        {
                            category = LanguageId == Languages.English ? branch.Name : branch.NameAr,

                            count = count ?? 0,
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
                // The share is the branch count divided by the total of all successful branches,
                // rounded to two places. When every branch returned zero or failed, total is 0 and
                // the share is set to 0 rather than dividing by zero.
                chartModel.value = total == 0 ? 0 : Math.Round(chartModel.count / total, 2);
                srchStatistics.Add(chartModel);
            }


            return srchStatistics;
        }

        /// <summary>
        /// Lists code, English name and Arabic name of the employees behind one branch's figure. It
        /// uses the same filter precedence and active-status rule as
        /// GetEmployeeDistributionStatistics, so the list lines up with that count. There is no
        /// try/catch here, so a lookup, connection or query failure reaches the caller.
        /// </summary>
        public List<EmployeeDashboardModel> GetEmployeeDistributionDetails(int branchCode, string divisionCode, string departmentCode, string sectionCode, string positionCode,string countryCode = "EG")
        {
            var employees = new List<EmployeeDashboardModel>();
            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branch = branchRepository.GetById(branchCode);

            var payPass = ConfigurationManager.AppSettings["PayrollPassword"];


            // Same per-branch connection string as in the statistics method, built from the single
            // branch returned by GetById.
            string connection = ("data source=" + branch.PayrollServerName + ";initial catalog=" +
                                 branch.PayrollDataBaseName +
                                 ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + payPass +
                                 "; MultipleActiveResultSets=True;App=EntityFramework;");
            var activeEmployeeStr = " and  emp.Active=1";
            if (countryCode != "EG")
            {
                activeEmployeeStr = " and  emp.HRStatusCode in (SELECT HRStatusCode from HRStatus where HRActive=1)";

            }
            using (IDbConnection db = new SqlConnection(connection))
            {
                var empCode = "";
                var sb = new StringBuilder();


                // Position takes precedence, then section, department and division; the three
                // selected columns map by name onto EmployeeDashboardModel properties.
                if (!string.IsNullOrEmpty(positionCode))
                {
                    empCode = positionCode;
                    sb.AppendLine("SELECT");
                    ;
                    sb.Append("emp.EmployeeCode,")
                        .Append("emp.Name,")
                        .Append("emp.Arabic_Name")
                        .AppendLine(""); ;
                    sb.AppendLine("from [dbo].[Positions] src");
                    sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.PositionCode = src.PositionCode");
                    sb.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");

                }
                else if (!string.IsNullOrEmpty(sectionCode))
                {
                    empCode = sectionCode;
                    sb.AppendLine("SELECT");
                    ;
                    sb.Append("emp.EmployeeCode,")
                        .Append("emp.Name,")
                        .Append("emp.Arabic_Name")
                        .AppendLine("");
                    sb.AppendLine("from [dbo].[Sections] src");
                    sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.SectionCode = src.SectionCode");
                    sb.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");

                }
                else if (!string.IsNullOrEmpty(departmentCode))
                {
                    empCode = departmentCode;
                    sb.AppendLine("SELECT");
                    ;
                    sb.Append("emp.EmployeeCode,")
                        .Append("emp.Name,")
                        .Append("emp.Arabic_Name")
                        .AppendLine("");
                    sb.AppendLine("from [dbo].[Departments] src");
                    sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.DepartmentCode = src.DepartmentCode");
                    sb.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");
                }
                else if (!string.IsNullOrEmpty(divisionCode))
                {
                    empCode = divisionCode;
                    sb.AppendLine("SELECT");
                    ;
                    sb.Append("emp.EmployeeCode,")
                        .Append("emp.Name,")
                        .Append("emp.Arabic_Name")
                        .AppendLine("");
                    sb.AppendLine("from [dbo].[Divisions] src");
                    sb.AppendLine("Inner Join [dbo].[Employees] emp on emp.DivisionCode = src.DivisionCode");
                    sb.AppendLine("where src.Closed = 0 and src.CentralCode=@CentralCode");

                }
                else
                {
                    sb.AppendLine("SELECT");
                    ;
                    sb.Append("emp.EmployeeCode,")
                        .Append("emp.Name,")
                        .Append("emp.Arabic_Name")
                        .AppendLine("");
                    sb.AppendLine(" from  [dbo].[Employees] emp ");
                    sb.AppendLine("where 1 = 1"); ;
                }

                sb.AppendLine(activeEmployeeStr);
                // Dapper maps EmployeeCode, Name and Arabic_Name by column name. The CentralCode
                // parameter is empty and unreferenced when no unit filter is set.
                var emps = db.Query<EmployeeDashboardModel>(sb.ToString(),
                    new
                    {
                        CentralCode = empCode
                    }).ToList();

                employees.AddRange(emps);


            }


            return employees;
        }

    }
}
