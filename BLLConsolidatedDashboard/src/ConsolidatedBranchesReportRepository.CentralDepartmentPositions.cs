/*
 * Lists, for one branch, each central department together with the central positions held by
 * employees in its local departments, read from that branch's own payroll database. The branch
 * record supplies the payroll server and database names, and the credentials come from application
 * settings. Dapper maps each result row to a report model. Any query failure yields an empty list
 * rather than an exception.
 */
using Dapper;
using Models.ConsolidatedDashboard;
using Models.DALTATOWebClients;
using BranchModel = Models.DALTATOWebClients.BranchModel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;

namespace BLL.ConsolidatedDashboard
{
    public partial class ConsolidatedBranchesReportRepository : BLL.Base.BaseRepository
    {
        /// <summary>
        /// branchCode must identify a branch that the branch repository can fetch, because its
        /// payroll connection details drive the whole query.
        /// </summary>
        private List<SalariesForEachPositionReportModel> GetCentralDepartmentPosition(int branchCode)
        {
            BranchRepository branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            BranchModel branch = branchRepository.GetById(branchCode);
            List<SalariesForEachPositionReportModel> result;
            // The connection string is built on each call from the branch's own server and
            // catalog, so each branch is read from its own payroll data.
            using (IDbConnection conn = new System.Data.SqlClient.SqlConnection("data source=" + branch.PayrollServerName + ";initial catalog=" + branch.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";" + "password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveresultsets=True" + ";App=EntityFramework;"))
            {
                StringBuilder sqlStatment = new StringBuilder();
                sqlStatment.AppendLine("select   cent.DepartmentCode, cent.Arabic_Name as DepartmentName  ,Centralpos.Arabic_Name as PositionName,Centralpos.PositionCode");
                sqlStatment.AppendLine("from  [dbo].[CentralDepartments] as cent");
                sqlStatment.AppendLine("inner join Departments on cent.DepartmentCode=Departments.CentralCode");
                sqlStatment.AppendLine("left outer join EmployeesDayRateAndSalaries  as empSalary on empSalary.DepartmentCode = Departments.DepartmentCode");
                sqlStatment.AppendLine("left outer join Positions  as pos on empSalary.PositionCode = pos.PositionCode");
                // This inner join comes after the outer joins it depends on, so a department with
                // no employee whose position matches a central position produces no rows.
                sqlStatment.AppendLine(" inner  join CentralPositions  as Centralpos on pos.PositionCode = Centralpos.PositionCode");
                // Grouping collapses the per-employee rows into distinct department and position
                // rows.
                sqlStatment.AppendLine("group by cent.DepartmentCode,pos.Arabic_Name,Centralpos.PositionCode, Centralpos.Arabic_Name,cent.Arabic_Name ");
                sqlStatment.AppendLine("order by cent.DepartmentCode");
                try
                {
                    // Dapper fills model properties whose names match the column aliases, such as
                    // DepartmentName and PositionName.
                    result = conn.Query<SalariesForEachPositionReportModel>(sqlStatment.ToString(), new { Language = LanguageId }).ToList();
                }
                catch (Exception)
                {
                    // The caller gets the same empty list for a failed query as for a branch with
                    // no matching data.
                    result = new List<SalariesForEachPositionReportModel>();
                }
            }
            return result;
        }
    }
}
