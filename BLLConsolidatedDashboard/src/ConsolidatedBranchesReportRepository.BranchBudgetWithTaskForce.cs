/*
 * Reads one branch's payroll database and returns a per-section headcount summary: employee count,
 * the section's actual and budget figures, hirings and resignations in the current calendar month,
 * task-force employees, and a comma-separated list of task-force codes. One SQL query is built as
 * text and run through Dapper, which maps the result columns by name onto
 * BudgetWithTaskForceModel.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using Dapper;
using Models.Base;
using Models.ConsolidatedDashboard;
using Models.Personal;
using Models.DALTATOWebClients;
using BranchModel = Models.DALTATOWebClients.BranchModel;
using DALTATO.Dapper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using System.Text;
namespace BLL.ConsolidatedDashboard
{
    public partial class ConsolidatedBranchesReportRepository : BaseRepository
    {
        #region BudgetWithTaskForce

        /// <summary>
        /// Returns one row per central department and section pair, ordered by department code. If
        /// the query throws, the exception is swallowed and an empty list is returned, so callers
        /// never receive null.
        /// </summary>
        private List<BudgetWithTaskForceModel> GetBudgetWithTaskForce(BranchModel branchModel)
        {
            List<BudgetWithTaskForceModel> _list;
            // Server and catalog come from the branch model. User id and password come from the
            // PayrollUserId and PayrollPassword app settings.
            using (var pConnection = new System.Data.SqlClient.SqlConnection(@"data source=" + branchModel.PayrollServerName + ";initial catalog=" + branchModel.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;"))
            {
                StringBuilder sbuilder = new StringBuilder();
                // Column aliases must match BudgetWithTaskForceModel property names, because
                // Dapper maps columns by name.
                sbuilder.AppendLine("select  count (emp.EmployeeCode) as EmpCount, cent.DepartmentCode,CentralSec.SectionCode");
                sbuilder.AppendLine(" , sec.Actual as ActualCount, sec.Budget as BudgetCount,count (empHiring.EmployeeCode) as EmpHiringCount,count (empResig.EmployeeCode) as EmpResignationCount");
                sbuilder.AppendLine(", count (empTaskForce.EmployeeCode) as TaskForceOutCount");
                // FOR XML PATH('') concatenates the section's codes as ", 5, 7", and STUFF removes
                // the first two characters, giving "5, 7".
                sbuilder.AppendLine(" ,STUFF( (select (', ' + CONVERT(VARCHAR(20), (EmployeesExtend.BranchTaskForceCode)) + '') from EmployeesExtend ");
                sbuilder.AppendLine("  where EmployeesExtend.EmployeeExtendCode in(select EmployeeCode from Employees as emp where emp.SectionCode = sec.SectionCode) ");
                sbuilder.AppendLine("FOR XML PATH('')), 1, 2, '' ) BranchTaskForceCodes");
                sbuilder.AppendLine(" from  [dbo].[CentralDepartments] as cent");
                sbuilder.AppendLine("left outer join Departments on cent.DepartmentCode=Departments.CentralCode");
                sbuilder.AppendLine(" left outer join Sections  as sec on sec.DepartmentCode = cent.DepartmentCode");
                // Because this is an inner join, departments whose left-joined section is null, or
                // not in CentralSections, are dropped.
                sbuilder.AppendLine(" inner  join CentralSections as CentralSec on sec.SectionCode = CentralSec.SectionCode");
                // COUNT skips NULLs, so a section with no employees reports 0 rather than 1.
                sbuilder.AppendLine(" left outer join Employees  as emp on emp.SectionCode = sec.SectionCode");
                // Both the month and the year are compared, so only a hiring in the current
                // calendar month is counted.
                sbuilder.AppendLine(" left outer join Employees  as empHiring on empHiring.EmployeeCode = emp.EmployeeCode and month(empHiring.HiringDate)=MONTH(GETDATE()) and year(empHiring.HiringDate)=YEAR(GETDATE())");
                // This uses the same current month and year test as hirings, applied to
                // ResignationDate.
                sbuilder.AppendLine("left outer join Employees  as empResig on empResig.EmployeeCode = emp.EmployeeCode and month(empResig.ResignationDate)=MONTH(GETDATE()) and year(empResig.ResignationDate)=YEAR(GETDATE())");
                // Only employees flagged TaskForce=1 match this join, so only they add to
                // TaskForceOutCount.
                sbuilder.AppendLine("left outer join Employees  as empTaskForce on empTaskForce.EmployeeCode = emp.EmployeeCode and empTaskForce.TaskForce=1");
                sbuilder.AppendLine("left outer join EmployeesExtend  as empTaskForcein on empTaskForcein.EmployeeExtendCode = emp.EmployeeCode and empTaskForce.TaskForce=1");
                sbuilder.AppendLine(" group by cent.DepartmentCode,CentralSec.SectionCode, sec.Actual, sec.Budget,sec.SectionCode");
                sbuilder.AppendLine(" order by cent.DepartmentCode");

                try
                {
                    // Dapper opens the closed connection for this call.
                    _list = pConnection.Query<BudgetWithTaskForceModel>(sbuilder.ToString()).ToList();
                }
                catch (Exception)
                {
                    _list = new List<BudgetWithTaskForceModel>();
                }
            }
            return _list;

        }
        #endregion
    }
}
