/*
 * Builds payroll reports by connecting directly to each branch's own payroll SQL Server database,
 * whose server and catalog names come from a BranchModel and whose credentials come from app
 * settings. Each query is composed as plain text in a StringBuilder and mapped by Dapper onto
 * report model rows. An exception from the query call is caught and turns into an empty list, so
 * callers see a failing branch the same way as a branch with no rows. The employee report resolves
 * every requested branch code through BranchRepository, runs the per-branch query, and stamps each
 * row with the branch and branch-group names before concatenating the lists.
 */
using Dapper;
using Models.ConsolidatedDashboard;
using Models.DALTATOWebClients;
using BranchModel = Models.DALTATOWebClients.BranchModel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.ConsolidatedDashboard
{
    public partial class ConsolidatedBranchesReportRepository : Base.BaseRepository
    {
        #region Report 

        /// <summary>
        /// Groups salaries by central department and position. Because every join is a left outer
        /// join, a central department with no departments or employees still yields a row with null
        /// position columns and EmpCount 0. AveragePosSalaries holds the single salary as text when
        /// exactly one employee matches; otherwise it holds a min-to-max range string. For example,
        /// two employees earning 3000 and 5000 give PosSalaries 8000, EmpCount 2 and a range from
        /// 3000 to 5000.
        /// </summary>
        List<PositionSalariesReportModel> GetPositionSalariesReport(BranchModel branchModel)
        {
            List<PositionSalariesReportModel> result = new List<PositionSalariesReportModel>();
            // The connection is disposed when the using block ends; Dapper opens the closed
            // connection itself for the Query call.
            using (IDbConnection db = new SqlConnection("data source=" + branchModel.PayrollServerName + ";initial catalog=" + branchModel.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;"))
            {
                StringBuilder sql = new StringBuilder();
                sql.AppendLine("select  sum (empSalary.Total_Salary) as PosSalaries,count (empSalary.EmployeeCode) as EmpCount, cent.DepartmentCode ,pos.Arabic_Name as PositionName,pos.PositionCode ");
                sql.AppendLine(",CASE WHEN count (empSalary.EmployeeCode) =1 THEN  CONVERT(VARCHAR(20), sum (empSalary.Total_Salary))  else ' من '+  CONVERT(NVARCHAR(20), min (empSalary.Total_Salary))+' الى '+ CONVERT(NVARCHAR(20), max (empSalary.Total_Salary)) End as AveragePosSalaries");
                sql.AppendLine("from  [dbo].[CentralDepartments] as cent");
                sql.AppendLine("left outer join Departments on cent.DepartmentCode=Departments.CentralCode");
                sql.AppendLine("left outer join EmployeesDayRateAndSalaries  as empSalary on empSalary.DepartmentCode = Departments.DepartmentCode");
                sql.AppendLine("left outer join Positions  as pos on empSalary.PositionCode = pos.PositionCode");
                sql.AppendLine("group by cent.DepartmentCode,pos.Arabic_Name,pos.PositionCode");
                sql.AppendLine("order by cent.DepartmentCode ");

                try
                {
                    // Any query or mapping exception leaves the caller with an empty list, losing
                    // the error.
                    result = db.Query<PositionSalariesReportModel>(sql.ToString()).ToList();
                }
                catch (Exception ex)
                {
                    result = new List<PositionSalariesReportModel>();
                }
            }
            return result;
        }



        /// <summary>
        /// Concatenates per-branch employee rows in the order of the given codes. An empty list
        /// returns an empty result without any branch lookup. A duplicated code is queried twice,
        /// so its rows appear twice.
        /// </summary>
        public List<EmployeeBasicDataReportModel> GetEmployeesBasicDataReport(List<int> branchCodesLst)
        {
            List<EmployeeBasicDataReportModel> result = new List<EmployeeBasicDataReportModel>();

            BranchModel branchModel = new BranchModel();
            BranchRepository branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);

            if (branchCodesLst.Any())
            {
                // The first branch's list becomes the result object itself; later branches are
                // appended to it.
                branchModel = branchRepository.GetById(branchCodesLst[0]);
                result = GetEmployeeBasicDataReport(branchModel);
            }

            // Starts at 1 because index 0 was handled above. When the list is empty, Count() is 0
            // and the loop body never runs.
            for (int i = 1; i < branchCodesLst.Count(); i++)
            {
                branchModel = branchRepository.GetById(branchCodesLst[i]);
                var retBranch = GetEmployeeBasicDataReport(branchModel);

                result.AddRange(retBranch);
            }


            return result;

        }

        /// <summary>
        /// Returns the active, non-resigned employees of one branch, then tags every row with
        /// branch and area names taken from the branch and its branch group.
        /// </summary>
        private List<EmployeeBasicDataReportModel> GetEmployeeBasicDataReport(BranchModel branchModel)
        {
            List<EmployeeBasicDataReportModel> result;
            using (IDbConnection db = new SqlConnection("data source=" + branchModel.PayrollServerName + ";initial catalog=" + branchModel.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;"))
            {
                StringBuilder sql = new StringBuilder();

                sql.AppendLine("select emp.EmployeeCode,emp.Name as EmployeeName,emp.Arabic_Name as EmployeeArabic_Name,");
                sql.AppendLine("depart.Arabic_Name as DepartmentArabic_Name ,depart.Name as Department,sec.Arabic_Name as SectionArabic_Name ,sec.Name as SectionName,");
                sql.AppendLine("pos.Name as PositionName, pos.Arabic_Name as PositionArabic_Name,emp.HiringDate,");
                sql.AppendLine("emp.BirthDate,emp.BasicSalary,emp.TotalSalary,VacationDue.EndTotalBalance as VacationBalance,emp.ContractDate,emp.ContractExpireDate,emp.InsuranceNumber,");
                // The fixed date 2112-12-12 is the value stored for an employee without a
                // resignation; it is mapped to null, and any other date is returned as is.
                sql.AppendLine("CASE WHEN emp.ResignationDate !='2112-12-12 00:00:00.000' THEN emp.ResignationDate else Null End as ResignationDate,");
                sql.AppendLine("level.Name LevelName ,level.Arabic_Name LevelArabic_Name,empExtend.HousingAmount,  ");
                sql.AppendLine("Contract.Name ContractName ,Contract.Arabic_Name ContractArabic_Name,emp.GuestCode, ");
                sql.AppendLine("Guest.Name GuestName ,Guest.Arabic_Name GuestArabic_Name,resigReason.Name as ResignationName,resigReason.Arabic_Name ResignationReasonArabic_Name,");
                // A correlated subquery sums all Salary_Details amounts for the employee; it is
                // null when the employee has no detail rows.
                sql.AppendLine("(select sum(Amount) from Salary_Details where EmployeeCode=emp.EmployeeCode) as SalaryDetailAmount,");
                sql.AppendLine("Nationality.Name as NationalityName,Nationality.Arabic_Name NationalityArabic_Name,");
                sql.AppendLine("Qualification.Name as QualificationName,Qualification.Arabic_Name QualificationArabic_Name,");
                sql.AppendLine("Specialization.Name as SpecializationName,Specialization.Arabic_Name SpecializationArabic_Name");
                // The inner joins drop any employee who lacks a matching EmployeesExtend,
                // Positions, Departments or Sections row. The left joins below keep the employee
                // and return null lookup columns instead.
                sql.AppendLine("from Employees as emp inner join EmployeesExtend as empExtend on empExtend.EmployeeExtendCode= emp.EmployeeCode");
                sql.AppendLine("inner join Positions as pos on pos.PositionCode= emp.PositionCode");
                sql.AppendLine("inner join Departments as depart on depart.DepartmentCode= emp.DepartmentCode");
                sql.AppendLine("inner join Sections as sec on sec.SectionCode= emp.SectionCode");
                sql.AppendLine("left join Levels as level on level.LevelCode= emp.LevelCode");
                sql.AppendLine("left join ResignationReasons as resigReason on resigReason.ResignationCode= emp.ResignationCode");
                sql.AppendLine("left join Contract as Contract on Contract.ContractCode= emp.ContractCode");
                sql.AppendLine("left join Guest on Guest.GuestCode = emp.GuestCode");
                sql.AppendLine("left join Nationality as Nationality on Nationality.NationalityCode=emp.NationalityCode");
                // The vacation balance is limited to the current calendar year on the machine
                // running this code; the year is interpolated into the SQL as an integer.
                sql.AppendLine($"left join VacationDue as VacationDue on VacationDue.EmployeeCode=emp.EmployeeCode and VacationDue.PYear={DateTime.Now.Year}");
                sql.AppendLine("left join Qualifications as Qualification on Qualification.QualificationCode=emp.QualificationCode");
                sql.AppendLine("left join Specializations as Specialization on Specialization.SpecializationCode=emp.SpecializationCode");


                // Keeps only rows flagged Active = 1 that still carry the no-resignation date.
                sql.AppendLine("where emp.Active=1 and  emp.ResignationDate ='2112-12-12 00:00:00.000'");
                sql.AppendLine("");


                try
                {
                    result = db.Query<EmployeeBasicDataReportModel>(sql.ToString()).ToList();
                }

                catch (Exception ex)
                {
                    result = new List<EmployeeBasicDataReportModel>();
                }
            }
            // The branch names are applied after the query, so they come from the BranchModel and
            // not from the payroll database. On an empty list these calls do nothing.
            result.ForEach(x => x.BranchNameAr = branchModel.NameAr);
            result.ForEach(x => x.BranchName = branchModel.Name);

            BranchGroupsRepository branchGroupsRepository = new BranchGroupsRepository(_clientConnectionString, _clientCode, LanguageId);
            // A null BranchGroupCode is passed as 0. The area names below are read from whatever
            // object this call returns.
            var branchGroup = branchGroupsRepository.GetBranchGroupById(branchModel.BranchGroupCode ?? 0);

            result.ForEach(x => x.AreaNameAr = branchGroup.Arabic_Name);
            result.ForEach(x => x.AreaName = branchGroup.Name);

            return result;

        }
        /// <summary>
        /// Lists central departments with their central sections for one branch, after looking up
        /// that branch's payroll server by its code.
        /// </summary>
        List<BudgetWithTaskForceReportModel> GetCentralDepartmentSections(int branchCode)
        {

            BranchRepository branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branchModel = branchRepository.GetById(branchCode);

            List<BudgetWithTaskForceReportModel> result;
            using (IDbConnection db = new SqlConnection("data source=" + branchModel.PayrollServerName + ";initial catalog=" + branchModel.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveresultsets=True;App=EntityFramework;"))
            {
                StringBuilder sql = new StringBuilder();

                sql.AppendLine("select   cent.DepartmentCode, cent.Arabic_Name as DepartmentName  ,CentralSec.Arabic_Name as SectionName,CentralSec.SectionCode");
                sql.AppendLine("from  [dbo].[CentralDepartments] as cent");
                // The inner join keeps only central departments that have at least one linked
                // department. The inner join to CentralSections then keeps only rows whose section
                // matches a central section.
                sql.AppendLine("inner join Departments on cent.DepartmentCode=Departments.CentralCode");
                sql.AppendLine("left outer join Sections  as sec on sec.DepartmentCode = cent.DepartmentCode");
                sql.AppendLine("inner  join CentralSections as CentralSec on sec.SectionCode = CentralSec.SectionCode");

                // Grouping collapses the duplicates produced when several departments share one
                // central code. For example, two departments under one central code would
                // otherwise return each section twice.
                sql.AppendLine("group by cent.DepartmentCode,sec.Arabic_Name,CentralSec.SectionCode,CentralSec.Arabic_Name,cent.Arabic_Name ");
                sql.AppendLine("order by cent.DepartmentCode");


                try
                {
                    // The same swallow-and-return-empty rule as the other queries applies here.
                    result = db.Query<BudgetWithTaskForceReportModel>(sql.ToString(), new { langId = LanguageId }).ToList();
                }

                catch (Exception ex)
                {
                    result = new List<BudgetWithTaskForceReportModel>();
                }
            }
            return result;

        }

        #endregion Report
    }

}
