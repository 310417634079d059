/*
 * Reads central-department data from a branch's payroll database with Dapper for the consolidated
 * dashboard. GetCentralDepartments first resolves the branch by code through BranchRepository on
 * the client connection string, then lists each central department's localized name and code.
 * GetDepartmentActAndBudgetReport takes an already loaded branch and sums actual and budget counts
 * of open sections per central department. Both methods build the payroll connection from the
 * branch's server and database names plus credentials from application settings, and both return
 * an empty list when the query throws.
 */
using Dapper;
using BLL.Base;
using Models.Base;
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
    public partial class ConsolidatedBranchesReportRepository : BaseRepository
    {
        /// <summary>
        /// Passed with the client connection string to BranchRepository when a branch is resolved.
        /// </summary>
        private readonly string _clientCode;
        private readonly string _clientConnectionString;
        /// <summary>
        /// clientConnectionString serves branch lookups, while connectionString and languageId go
        /// to the base repository.
        /// </summary>
        public ConsolidatedBranchesReportRepository(string clientConnectionString,string connectionString, string clientCode, Languages languageId) : base(connectionString, languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
        }
        List<BudgetAfterTaskForceDepartmentReportModel> GetCentralDepartments(int branchCode)
        {
            var branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            BranchModel branchModel = branchRepository.GetById(branchCode);
            using (IDbConnection cn = new SqlConnection($"data source={branchModel.PayrollServerName};initial catalog={branchModel.PayrollDataBaseName};persist security info=True;user id={ConfigurationManager.AppSettings["PayrollUserId"]};password={ConfigurationManager.AppSettings["PayrollPassword"]}; MultipleActiveresultsets=True;App=EntityFramework;"))
            {


                var builder = new StringBuilder();
                // LanguageId is bound as @langCode, so a value of 1 selects Arabic_Name and any
                // other value selects Name.
                builder.AppendLine("select case when @langCode = 1 then cent.Arabic_Name else cent.Name end  as DepartmentName , cent.DepartmentCode  ");
                builder.AppendLine("from  [dbo].[CentralDepartments] as cent");

     
                builder.AppendLine("order by cent.DepartmentCode  ");
                try
                {
                    // Dapper maps the DepartmentName and DepartmentCode columns onto the model by
                    // name.
                    var result = cn.Query<BudgetAfterTaskForceDepartmentReportModel>(builder.ToString(),new { langCode=LanguageId}).ToList();
                    return result;
                }
                catch (Exception)
                {
                    // Any failure, such as an unreachable payroll server, yields an empty list
                    // instead of an exception.
                    return new List<BudgetAfterTaskForceDepartmentReportModel>();

                }


            }
        }

        /// <summary>
        /// The caller supplies the branch, so unlike GetCentralDepartments no lookup happens here.
        /// </summary>
        List<BudgetActualReportModel> GetDepartmentActAndBudgetReport(BranchModel branchModel)
        {

            using (IDbConnection cn = new SqlConnection($"data source={branchModel.PayrollServerName};initial catalog={branchModel.PayrollDataBaseName};persist security info=True;user id={ConfigurationManager.AppSettings["PayrollUserId"]};password={ConfigurationManager.AppSettings["PayrollPassword"]}; MultipleActiveResultSets=True;App=EntityFramework;"))

            {


                var builder = new StringBuilder();
                // Sections are summed per central department, so sections with actual 3 and 5
                // under one department give ActualCount 8.
                builder.AppendLine("select  sum (sec.Actual) as ActualCount,sum (sec.Budget) as BudgetCount, cent.DepartmentCode  ");
                builder.AppendLine("from  [dbo].[CentralDepartments] as cent");
                builder.AppendLine("left outer join Departments on cent.DepartmentCode=Departments.CentralCode");
                builder.AppendLine(" left outer join Sections  as sec on sec.DepartmentCode = Departments.DepartmentCode");
                builder.AppendLine("where sec.Closed=0");
                builder.AppendLine("group by cent.DepartmentCode");
                builder.AppendLine("order by cent.DepartmentCode ");
                try
                {
                    // The query has no placeholders, so no parameter object is passed.
                    var result = cn.Query<BudgetActualReportModel>(builder.ToString()).ToList();
                    return result;
                }
                catch (Exception)
                {
                    return new List<BudgetActualReportModel>();

                }
            }
            
        
        }
    }
   
}
