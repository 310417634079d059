/*
 * Builds consolidated HR and payroll reports. For each requested branch, it writes SQL text for
 * one of several report codes and runs it with Dapper against that branch's own payroll database,
 * then merges the rows. GetConsolidatedReport walks the branch codes and writes each one into the
 * shared search object before calling GetresultByBranch. That method resolves the branch's server
 * and database, makes sure the dbo.f_split helper exists, lets GetCenteralCodes swap central code
 * lists for local ones, then assembles and runs the query. The search object is changed along the
 * way, so its BranchCode (and its local code lists when central codes are given) reflect the last
 * branch processed. Company name, year, period and attendance dates go onto the first returned row
 * only.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using BLL.Base;
using BLL.Common;
using Dapper;
using Models.Base;
using Models.ConsolidatedDashboard;
using Models.DALTATOWebClients;

namespace BLL.ConsolidatedDashboard
{

    /// <summary>
    /// Repository whose base connection string and language come from BaseRepository. Here that
    /// base connection is used only to look up branch records; the report queries themselves go to
    /// per-branch payroll databases.
    /// </summary>
    public class ConsolidatedReportRepository : BaseRepository

    {
        /// <summary>
        /// Client code handed to every BranchRepository created here; it does not appear in any SQL
        /// this class builds.
        /// </summary>
        private readonly string _clientCode;
        /// <summary>
        /// Stores the client code next to the base connection string and language, so the branch
        /// lookups made later can pass all three on.
        /// </summary>
        public ConsolidatedReportRepository(string connectionString, string clientCode, Languages languageId) : base(connectionString, languageId)
        {
          
            _clientCode = clientCode;
        }
        /// <summary>
        /// Returns a select-list fragment of four columns: OpenBalanc, VacDue, Consume and
        /// ConsumeThisMonth, all read from the VacationDue row aliased Due. The period is written
        /// into the SQL as a literal, so each CASE compares a constant and picks the same branch
        /// for every row. For period 3, VacDue is (Annual01+Annual02+Annual03) minus
        /// (DiscountAnnual01+DiscountAnnual02+DiscountAnnual03), Consume is ConsumeAnnual01 through
        /// ConsumeAnnual03 added together, and ConsumeThisMonth is ConsumeAnnual03. A period
        /// outside 1 to 12 makes the last three columns NULL.
        /// </summary>
        private StringBuilder GetVacationBalance(int period)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Due.Open_Balanc as OpenBalanc,");
           
            sb.AppendLine("CASE WHEN " + period + "=1 THEN Due.Annual01-Due.DiscountAnnual01");
            sb.AppendLine("WHEN " + period + "=2 THEN (Due.Annual01+Due.Annual02)-(Due.DiscountAnnual01+Due.DiscountAnnual02)");
            sb.AppendLine(" WHEN " + period + "=3 THEN (Due.Annual01+Due.Annual02+Due.Annual03)-(Due.DiscountAnnual01+Due.DiscountAnnual02+Due.DiscountAnnual03)");
            sb.AppendLine(" WHEN " + period + "=4 THEN (Due.Annual01+Due.Annual02+Due.Annual03+Due.Annual04)-(Due.DiscountAnnual01+Due.DiscountAnnual02+Due.DiscountAnnual03+Due.DiscountAnnual04)");
            sb.AppendLine("WHEN " + period + "=5 THEN (Due.Annual01+Due.Annual02+Due.Annual03+Due.Annual04+Due.Annual05)-(Due.DiscountAnnual01+Due.DiscountAnnual02+Due.DiscountAnnual03+Due.DiscountAnnual04+Due.DiscountAnnual05)");
            sb.AppendLine("WHEN " + period + "=6 THEN (Due.Annual01+Due.Annual02+Due.Annual03+Due.Annual04+Due.Annual05+Due.Annual06)");
            sb.AppendLine("-(Due.DiscountAnnual01+Due.DiscountAnnual02+Due.DiscountAnnual03+Due.DiscountAnnual04+Due.DiscountAnnual05+Due.DiscountAnnual06)");
            sb.AppendLine("WHEN "+ period +"=7 THEN (Due.Annual01+Due.Annual02+Due.Annual03+Due.Annual04+Due.Annual05+Due.Annual06+Due.Annual07)");
            sb.AppendLine(" -(Due.DiscountAnnual01+Due.DiscountAnnual02+Due.DiscountAnnual03+Due.DiscountAnnual04+Due.DiscountAnnual05+Due.DiscountAnnual06+Due.DiscountAnnual07)");
            sb.AppendLine(" WHEN "+ period +"=8 THEN (Due.Annual01+Due.Annual02+Due.Annual03+Due.Annual04+Due.Annual05+Due.Annual06+Due.Annual07+Due.Annual08)");
            sb.AppendLine("-(Due.DiscountAnnual01+Due.DiscountAnnual02+Due.DiscountAnnual03+Due.DiscountAnnual04+Due.DiscountAnnual05+Due.DiscountAnnual06+Due.DiscountAnnual07+Due.DiscountAnnual08)");
            sb.AppendLine("WHEN "+ period +"=9 THEN (Due.Annual01+Due.Annual02+Due.Annual03+Due.Annual04+Due.Annual05+Due.Annual06+Due.Annual07+Due.Annual08+Due.Annual09)");
            sb.AppendLine("-(Due.DiscountAnnual01+Due.DiscountAnnual02+Due.DiscountAnnual03+Due.DiscountAnnual04+Due.DiscountAnnual05+Due.DiscountAnnual06+Due.DiscountAnnual07+Due.DiscountAnnual08+Due.DiscountAnnual09)");
            sb.AppendLine("  WHEN "+ period +"=10 THEN (Due.Annual01+Due.Annual02+Due.Annual03+Due.Annual04+Due.Annual05+Due.Annual06+Due.Annual07+Due.Annual08+Due.Annual09+Due.Annual10)");
            sb.AppendLine("-(Due.DiscountAnnual01+Due.DiscountAnnual02+Due.DiscountAnnual03+Due.DiscountAnnual04+Due.DiscountAnnual05+Due.DiscountAnnual06+Due.DiscountAnnual07+Due.DiscountAnnual08+Due.DiscountAnnual09+Due.DiscountAnnual10)");
            sb.AppendLine("  WHEN "+ period + "=11 THEN (Due.Annual01+Due.Annual02+Due.Annual03+Due.Annual04+Due.Annual05+Due.Annual06+Due.Annual07+Due.Annual08+Due.Annual09+Due.Annual10+Due.Annual11)");
            sb.AppendLine("-(Due.DiscountAnnual01+Due.DiscountAnnual02+Due.DiscountAnnual03+Due.DiscountAnnual04+Due.DiscountAnnual05+Due.DiscountAnnual06+Due.DiscountAnnual07+Due.DiscountAnnual08+Due.DiscountAnnual09+Due.DiscountAnnual10+Due.DiscountAnnual11)");
            sb.AppendLine("   WHEN "+ period +"=12 THEN (Due.Annual01+Due.Annual02+Due.Annual03+Due.Annual04+Due.Annual05+Due.Annual06+Due.Annual07+Due.Annual08+Due.Annual09+Due.Annual10+Due.Annual11+Due.Annual12)");
            sb.AppendLine("-(Due.DiscountAnnual01+Due.DiscountAnnual02+Due.DiscountAnnual03+Due.DiscountAnnual04+Due.DiscountAnnual05+Due.DiscountAnnual06+Due.DiscountAnnual07+Due.DiscountAnnual08+Due.DiscountAnnual09+Due.DiscountAnnual10+Due.DiscountAnnual11+Due.DiscountAnnual12)");
            sb.AppendLine("else Null End as VacDue,");

            // Consume totals usage from the first month up to the period, while the CASE after it
            // returns the usage of the period's month alone.
            sb.AppendLine(" CASE WHEN " + period +"=1 THEN Due.ConsumeAnnual01");
            sb.AppendLine(" WHEN " + period +"=2 THEN (ConsumeAnnual01+ConsumeAnnual02)");
            sb.AppendLine(" WHEN " + period +"=3 THEN (ConsumeAnnual01+ConsumeAnnual02+ConsumeAnnual03)");
            sb.AppendLine(" WHEN " + period +"=4 THEN (ConsumeAnnual01+ConsumeAnnual02+ConsumeAnnual03+ConsumeAnnual04)");
            sb.AppendLine(" WHEN " + period +"=5 THEN (ConsumeAnnual01+ConsumeAnnual02+ConsumeAnnual03+ConsumeAnnual04+ConsumeAnnual05)");
            sb.AppendLine(" WHEN " + period +"=6 THEN (Due.ConsumeAnnual01+Due.ConsumeAnnual02+Due.ConsumeAnnual03+Due.ConsumeAnnual04+Due.ConsumeAnnual05+Due.ConsumeAnnual06)");
            sb.AppendLine(" WHEN " + period + "=7 THEN (Due.ConsumeAnnual01+Due.ConsumeAnnual02+Due.ConsumeAnnual03+Due.ConsumeAnnual04+Due.ConsumeAnnual05+Due.ConsumeAnnual06+Due.ConsumeAnnual07)");
            sb.AppendLine(" WHEN " + period +"=8 THEN (Due.ConsumeAnnual01+Due.ConsumeAnnual02+Due.ConsumeAnnual03+Due.ConsumeAnnual04+Due.ConsumeAnnual05+Due.ConsumeAnnual06+Due.ConsumeAnnual07+Due.ConsumeAnnual08)");
            sb.AppendLine(" WHEN " + period +"=9 THEN (Due.ConsumeAnnual01+Due.ConsumeAnnual02+Due.ConsumeAnnual03+Due.ConsumeAnnual04+Due.ConsumeAnnual05+Due.ConsumeAnnual06+Due.ConsumeAnnual07+Due.ConsumeAnnual08+Due.ConsumeAnnual09)");
            sb.AppendLine("  WHEN " + period +"=10 THEN (Due.ConsumeAnnual01+Due.ConsumeAnnual02+Due.ConsumeAnnual03+Due.ConsumeAnnual04+Due.ConsumeAnnual05+Due.ConsumeAnnual06+Due.ConsumeAnnual07+Due.ConsumeAnnual08+Due.ConsumeAnnual09+Due.ConsumeAnnual10)");
            sb.AppendLine("  WHEN " + period +"=11 THEN (Due.ConsumeAnnual01+Due.ConsumeAnnual02+Due.ConsumeAnnual03+Due.ConsumeAnnual04+Due.ConsumeAnnual05+Due.ConsumeAnnual06+Due.ConsumeAnnual07+Due.ConsumeAnnual08+Due.ConsumeAnnual09+Due.ConsumeAnnual10+Due.ConsumeAnnual11)");
            sb.AppendLine(" WHEN " + period +"=12 THEN (Due.ConsumeAnnual01+Due.ConsumeAnnual02+Due.ConsumeAnnual03+Due.ConsumeAnnual04+Due.ConsumeAnnual05+Due.ConsumeAnnual06+Due.ConsumeAnnual07+Due.ConsumeAnnual08+Due.ConsumeAnnual09+Due.ConsumeAnnual10+Due.ConsumeAnnual11+Due.ConsumeAnnual12)");
            sb.AppendLine(" else Null End as Consume,");


            sb.AppendLine(" CASE WHEN " + period +"=1 THEN Due.ConsumeAnnual01");
            sb.AppendLine(" WHEN " + period +"=2 THEN (Due.ConsumeAnnual02)");
            sb.AppendLine(" WHEN " + period +"=3 THEN (Due.ConsumeAnnual03)");
            sb.AppendLine(" WHEN " + period +"=4 THEN (Due.ConsumeAnnual04)");
            sb.AppendLine(" WHEN " + period +"=5 THEN (Due.ConsumeAnnual05)");
            sb.AppendLine(" WHEN " + period +"=6 THEN (Due.ConsumeAnnual06)");
            sb.AppendLine(" WHEN " + period +"=7 THEN (Due.ConsumeAnnual07)");
            sb.AppendLine(" WHEN " + period +"=8 THEN (Due.ConsumeAnnual08)");
            sb.AppendLine(" WHEN " + period +"=9 THEN (Due.ConsumeAnnual09)");
            sb.AppendLine("  WHEN " + period +"=10 THEN (Due.ConsumeAnnual10)");
            sb.AppendLine("  WHEN " + period +"=11 THEN (Due.ConsumeAnnual11)");
            sb.AppendLine(" WHEN " + period +"=12 THEN (Due.ConsumeAnnual12)");
            // The fragment ends with a comma, so the caller must append at least one more column
            // after it; the nationality columns in GetresultByBranch fill that place.
            sb.AppendLine(" else Null End as ConsumeThisMonth,");
            return sb;
        }

        /// <summary>
        /// Collects the rows of every branch in BranchCodeList, in list order, and puts report
        /// header data on the first row. An empty branch list returns an empty list without opening
        /// any payroll database. A branch whose query fails simply adds no rows.
        /// </summary>
        public List<BranchConsolidatedReportModel> GetConsolidatedReport(ConsolidatedReportSearch search)
        {
            var result = new List<BranchConsolidatedReportModel>();
           
            foreach (var branch in search.BranchCodeList)
            {
                // GetresultByBranch reads the branch from the search object, so the shared object
                // is overwritten for each branch and holds the last code after the loop.
                search.BranchCode = branch;
                result.AddRange(GetresultByBranch(search));
            }
            // Header data is fetched only when some branch returned rows, because it is written
            // into result[0].
            if (result.Count > 0)
            {
                var branchRepo = new BranchRepository(ConnectionString, _clientCode, LanguageId);
                // The header always comes from the first requested branch's payroll database. This
                // holds even when that branch returned no rows and result[0] belongs to a later
                // branch.
                var branchModel = branchRepo.GetById(search.BranchCodeList[0]);
                // Same connection string shape as in GetresultByBranch: server and catalog come
                // from the branch record, and the user id and password come from the PayrollUserId
                // and PayrollPassword app settings.
                var connectionString = @"data source="+ branchModel.PayrollServerName +";initial catalog=" + branchModel.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;";
                using (IDbConnection connection = new SqlConnection(connectionString))
                {

                    var sqlQuery = new StringBuilder();
                   
                    sqlQuery.AppendLine("select CompanyName,CompanyArabicName from Company");
                    // Only the first Company row is read. The other rows of result get no company
                    // name, year, period or attendance dates, so a consumer has to take them from
                    // the first row.
                    var company = connection.Query<CompanyModel>(sqlQuery.ToString()).FirstOrDefault();
                    result[0].CompanyArabicName= company.CompanyArabicName;
                    result[0].CompanyName= company.CompanyName;
                    result[0].Year = search.Year;
                    result[0].Period = search.Month;
                    result[0].FirstAttendaceDate = search.FirstAttendaceDate;
                    result[0].SecondAttendaceDate = search.SecondAttendaceDate;      
                }

            } 

            return result;

        }

        /// <summary>
        /// Runs the report for search.BranchCode alone and stamps every returned row with that
        /// branch's code and names. The report code chooses extra columns and extra joins, where an
        /// inner join limits employees to those with matching rows. Codes 12 and 21 replace the
        /// statement entirely.
        /// </summary>
        private List<BranchConsolidatedReportModel> GetresultByBranch(ConsolidatedReportSearch search)
        {

            var result = new List<BranchConsolidatedReportModel>();
            // Each call builds a new BranchRepository on the base connection and reads this
            // branch's record to find where its payroll database lives.
            var branchRepo = new BranchRepository(ConnectionString, _clientCode, LanguageId);
            var branchModel = branchRepo.GetById(search.BranchCode);
            var connectionString = @"data source="+ branchModel.PayrollServerName +";initial catalog=" + branchModel.PayrollDataBaseName + ";persist security info=True;user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; MultipleActiveResultSets=True;App=EntityFramework;";
            // These comma-joined code lists are sent as the @DivisionCodes, @DepartmentCodes and
            // @SectionCodes parameters. They stay empty when the matching filter is not added, and
            // the same parameter object is used for every report code.
            string divisionCodes = string.Empty;
            string departmentCodes = string.Empty;
            string sectionCodes = string.Empty;
            using (IDbConnection connection = new SqlConnection(connectionString))
            {
                // Creates dbo.f_split in this database if it is not there yet; the filters below
                // and GetCenteralCodes rely on it. The function appends the delimiter and walks
                // the string with a recursive CTE that has no recursion limit, returning one row
                // per piece with its position. For example, 'A,B' becomes 'A,B,' and yields
                // ('A',1) then ('B',2). The CREATE goes through sp_executesql because CREATE
                // FUNCTION must be the only statement in its batch.
                var functionQuery =
                    "IF NOT EXISTS(SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[f_split]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT')) BEGIN execute dbo.sp_executesql @statement = N'Create function [dbo].[f_split] ( @param nvarchar(max), @delimiter char(1)) returns @t table (val nvarchar(max), seq int) as begin set @param += @delimiter; with a as ( select cast(1 as bigint) f, charindex(@delimiter, @param) t, 1 seq union all select t + 1, charindex(@delimiter, @param, t + 1), seq + 1 from a where charindex(@delimiter, @param, t + 1) > 0 ) insert @t select substring(@param, f, t - f), seq from a option (maxrecursion 0) RETURN end' END ";
                connection.Execute(functionQuery);
                // Runs before the query is built because it may overwrite the Division, Department and
                // Section code lists with this branch's local codes. It uses dbo.f_split, so it runs
                // only after the statement above has created it.
                GetCenteralCodes(search, connectionString);
                var sqlQuery = new StringBuilder();
                // This base column list serves every report code except 12 and 21, which discard
                // it later.
                sqlQuery.AppendLine("select emp.EmployeeCode,emp.Name as EmployeeName,emp.Arabic_Name as EmployeeArabic_Name,emp.HiringDate,");
                sqlQuery.AppendLine("emp.HiringDate,emp.BirthDate,emp.BasicSalary,emp.TotalSalary,emp.ContractDate,emp.ContractExpireDate,emp.InsuranceNumber,");
                // Rows whose ResignationDate equals the fixed literal report NULL instead of that
                // value; report code 3 filters on the same literal.
                sqlQuery.AppendLine("CASE WHEN emp.ResignationDate !='2112-12-12 00:00:00.000' THEN emp.ResignationDate else Null End as ResignationDate,");
                sqlQuery.AppendLine("pos.Name as PositionName, pos.Arabic_Name as PositionArabic_Name,");
                sqlQuery.AppendLine("depart.Arabic_Name as DepartmentArabic_Name ,depart.Name as Department,");
                sqlQuery.AppendLine("sec.Arabic_Name as SectionArabic_Name ,sec.Name as SectionName,");
                sqlQuery.AppendLine("level.Name LevelName ,level.Arabic_Name LevelArabic_Name,");
                sqlQuery.AppendLine("Contract.Name ContractName ,Contract.Arabic_Name ContractArabic_Name,emp.GuestCode,");
                sqlQuery.AppendLine("Guest.Name GuestName ,Guest.Arabic_Name GuestArabic_Name,");
                sqlQuery.AppendLine("Handicapped.HandicappedNumber as HandicappedNumber,Handicapped.HandicappedDescription as HandicappedDescription,");
                sqlQuery.AppendLine("resigReason.Name as ResignationName,resigReason.Arabic_Name ResignationReasonArabic_Name,");
                sqlQuery.AppendLine("workQuit.Name WorkQuitTypeName ,workQuit.Arabic_Name WorkQuitTypeArabic_Name,");
                // WorkingYear and WorkingMonth split the whole months between hiring and resignation.
                // Hired in month 11 and resigned in month 2 of the next year gives 0 years and 3 months.
                sqlQuery.AppendLine("DATEDIFF(month,emp.HiringDate,emp.ResignationDate )/12 AS WorkingYear, DATEDIFF(month,emp.HiringDate,emp.ResignationDate )%12 AS WorkingMonth,");
                sqlQuery.AppendLine("SocialInsurance.InsuranceDate,SocialInsurance.MaxBasic,SocialInsurance.BasicCompanyShare,SocialInsurance.BasicEmployeeShare,");
                // Per-employee total of Salary_Details.Amount, computed by a correlated subquery;
                // it is NULL when the employee has no detail rows.
                sqlQuery.AppendLine("(select sum(Amount) from Salary_Details where EmployeeCode=emp.EmployeeCode) as SalaryDetailAmount,");
                // Report code 15 reads two rows per employee from the month's Results table,
                // joined below by Type, and reports each row's LineValue with its sign flipped,
                // together with the year and period stored in that table.
                if (search.ReportCode == 15)
                {
                    sqlQuery.AppendLine("(resultEmp.LineValue)*-1 as BasicEmployeeShare,(resultComp.LineValue)*-1 as BasicCompanyShare,resultEmp.PYear as Year,resultEmp.Period as Period,");

                }
                if (search.ReportCode == 13 || search.ReportCode == 14)
                {
                    var query = new StringBuilder();

                    // The searched month is used as the period, so the vacation columns add up the
                    // monthly columns from month 1 through the searched month.
                    query = GetVacationBalance(search.Month);
                    sqlQuery.AppendLine(query.ToString());
                   
                }
                // Report 18 lists leave transactions; with the inner joins added below, an
                // employee appears once per transaction.
                if (search.ReportCode == 18)
                {
                    sqlQuery.AppendLine("LeaveTransaction.DaysCount as LeaveTransactionDaysCount,LeaveTransaction.FromDate as LeaveTransactionFromDate ,LeaveTransaction.ToDate as LeaveTransactionToDate,");
                    sqlQuery.AppendLine("VacationType.Name as VacationTypeName,VacationType.Arabic_Name as VacationTypeArabicName,");
                }
                
                // This is the last select column and has no trailing comma, so every optional
                // fragment above must end in a comma to sit in front of it.
                sqlQuery.AppendLine("Nationality.Name as NationalityName,Nationality.Arabic_Name NationalityArabic_Name,MilitaryData.MilitaryExpireDate");
                
                sqlQuery.AppendLine("from Employees as emp");
                // Positions, Departments and Sections are inner joins, so an employee missing any
                // of these codes is left out of every report built on employees.
                sqlQuery.AppendLine("inner join Positions as pos on pos.PositionCode= emp.PositionCode");
                sqlQuery.AppendLine("inner join Departments as depart on depart.DepartmentCode= emp.DepartmentCode");
                sqlQuery.AppendLine("inner join Sections as sec on sec.SectionCode= emp.SectionCode");
                sqlQuery.AppendLine("left join Levels as level on level.LevelCode= emp.LevelCode");
                sqlQuery.AppendLine("left join ResignationReasons as resigReason on resigReason.ResignationCode= emp.ResignationCode");
                sqlQuery.AppendLine("left join WorkQuitTypes as workQuit on workQuit.WorkQuitTypeCode= emp.WorkQuitTypeCode");
                sqlQuery.AppendLine("left join Contract as Contract on Contract.ContractCode= emp.ContractCode");
                sqlQuery.AppendLine("left join Guest on Guest.GuestCode = emp.GuestCode");
                sqlQuery.AppendLine("left join Nationality as Nationality on Nationality.NationalityCode=emp.NationalityCode");
                if (search.ReportCode == 15)
                {
                    // The Results table name is built from the year and the zero-padded month, so
                    // month 3 reads the table whose name ends in the year followed by 03. If that
                    // table does not exist the query throws and this branch returns no rows.
                    sqlQuery.AppendLine("inner join Results"+ search.Year + search.Month.ToString("00")+ " as resultEmp on resultEmp.EmployeeCode=emp.EmployeeCode and resultEmp.Type=120");
                    sqlQuery.AppendLine("inner join Results" + search.Year + search.Month.ToString("00") + " as resultComp on resultComp.EmployeeCode=emp.EmployeeCode and resultComp.Type=128");

                }
                // For codes 1, 6 and 10 the related table becomes an inner join, keeping only
                // employees that have a row in it. Other codes use a left join, so those columns
                // are NULL when no row exists. An employee with several matching rows appears once
                // per row.
                if (search.ReportCode == 1)
                {
                    sqlQuery.AppendLine("inner join Handicapped on Handicapped.EmployeeCode=emp.EmployeeCode");
                }
                else
                {
                    sqlQuery.AppendLine("left join Handicapped on Handicapped.EmployeeCode=emp.EmployeeCode");
                }
                if (search.ReportCode == 6)
                {
                    sqlQuery.AppendLine("inner join SocialInsurance on SocialInsurance.EmployeeCode=emp.EmployeeCode");
                }
                else
                {
                    sqlQuery.AppendLine("left join SocialInsurance on SocialInsurance.EmployeeCode=emp.EmployeeCode");
                }
               
              
                
                if (search.ReportCode == 10)
                {
                    sqlQuery.AppendLine("inner join MilitaryData as MilitaryData on MilitaryData.EmployeeCode=emp.EmployeeCode");
                }
                else
                {
                    sqlQuery.AppendLine("left join MilitaryData as MilitaryData on MilitaryData.EmployeeCode=emp.EmployeeCode");
                }
                if (search.ReportCode == 13 || search.ReportCode ==14)
                {
                    // Only the VacationDue row of the searched year is joined, and employees
                    // without such a row are dropped.
                    sqlQuery.AppendLine("inner join VacationDue as Due on Due.EmployeeCode=emp.EmployeeCode and Due.PYear=" + search.Year + " ");
                }
                if (search.ReportCode == 18)
                {
                    // Both joins are inner, so a transaction whose VacationCode has no
                    // VacationType row is left out.
                    sqlQuery.AppendLine("inner join LeaveTransaction on LeaveTransaction.EmployeeCode=emp.EmployeeCode");
                    sqlQuery.AppendLine("inner join VacationType on VacationType.VacationCode=LeaveTransaction.VacationCode");

                }
                // Report 12 throws away everything built so far and keeps only the WHERE clause
                // that follows, which is later wrapped into a per-position count.
                if (search.ReportCode == 12)
                {
                    sqlQuery.Clear();
                  
                }
                // Starting with a condition that is always true lets every filter below begin with
                // "and", whichever of them are added.
                sqlQuery.AppendLine("Where 1=1");
                // Employee code bounds apply only when positive, so 0 means no bound; both bounds
                // are inclusive.
                if(search.FromEmployeeCode > 0)
                {
                    sqlQuery.AppendLine("and ( emp.EmployeeCode  >= @FromEmployeeCode) ");
                }
                if (search.ToEmployeeCode > 0)
                {
                    sqlQuery.AppendLine("and (emp.EmployeeCode <= @ToEmployeeCode)");
                }
                // IsActive is compared with >=, so true keeps rows whose Active is at least 1,
                // while false keeps every row whose Active is not null.
                if (search.IsActive.HasValue)
                {
                    sqlQuery.AppendLine("and ( emp.Active  >= @IsActive) ");
                }
                // Each date bound is skipped when its parameter is null and is inclusive
                // otherwise.
                sqlQuery.AppendLine("and (@HiringFromDate is null or  HiringDate  >= @HiringFromDate) ");
                sqlQuery.AppendLine("and (@HiringToDate is null or  HiringDate  <= @HiringToDate)");
                sqlQuery.AppendLine("and (@ResignationFromDate is null or  ResignationDate  >= @ResignationFromDate) ");
                sqlQuery.AppendLine("and (@ResignationToDate is null or  ResignationDate  <= @ResignationToDate)");

                // When GetCenteralCodes found no matches it leaves an empty list, and then no
                // employee passes this filter (nor the department and section filters below).
                if (search.DivisionCodeList != null && (search.DivisionCodeList.Count>0 || search.DivisionCentralCodeList.Count>0))
                {
                    // The list travels as one comma-joined parameter that f_split breaks apart on
                    // the server; codes D1 and D2 become 'D1,D2'. A code that itself contains a
                    // comma would be split into two values.
                    divisionCodes = string.Join(",", search.DivisionCodeList);
                    sqlQuery.AppendLine(search.DivisionCodeList.Count > 0 ? "and  emp.DivisionCode IN(SELECT val FROM dbo.f_split(@DivisionCodes, ','))" : "and 1=0");
                }
               

                 // Same rule as the division filter: a non-empty local list filters by its codes,
                 // while an empty local list paired with a non-empty central list lets no row
                 // through.
                 if (search.DepartmentCodeList != null && (search.DepartmentCodeList.Count > 0 || search.DepartmentCentralCodeList.Count > 0))
                {

                    departmentCodes = string.Join(",", search.DepartmentCodeList);
                    sqlQuery.AppendLine(search.DepartmentCodeList.Count > 0 ? "and  emp.DepartmentCode IN(SELECT val FROM dbo.f_split(@DepartmentCodes, ','))" : "and 1=0");

                 }
                
                  if (search.SectionCodeList != null && (search.SectionCodeList.Count > 0 || search.SectionCentralCodeList.Count > 0))
                {
                    sectionCodes = string.Join(",", search.SectionCodeList);
                    sqlQuery.AppendLine(search.SectionCodeList.Count > 0 ? "and  emp.SectionCode IN(SELECT val FROM dbo.f_split(@SectionCodes, ','))" : "and 1=0");

                    }
                // Report 3 keeps only employees whose ResignationDate differs from the fixed
                // literal.
                if (search.ReportCode == 3) {

                    sqlQuery.AppendLine("and  emp.ResignationDate !='2112-12-12 00:00:00.000' ");
                }
                if (search.ReportCode == 12)
                {
                    // For report 12, the collected WHERE clause gets a condition tying each
                    // employee to the outer pos row and becomes the tail of a correlated subquery.
                    // EmployeeCount then counts the filtered employees holding each position.
                    // Every position is listed, including those with a count of 0.
                    sqlQuery.AppendLine("and emp.PositionCode=pos.PositionCode ");
                    var q = sqlQuery.ToString();
                    sqlQuery.Clear();
                    sqlQuery.AppendLine("select pos.Name as PositionName ,pos.Arabic_Name as PositionArabic_Name ,");
                    sqlQuery.AppendLine("MaximumSalary as PosMaximumSalary,MinimumSalary as PosMinimumSalary,AverageSalary as PosAverageSalary,");
                    sqlQuery.AppendLine("(Select count(EmployeeCode) from Employees as emp "+ q +") as EmployeeCount");
                    sqlQuery.AppendLine("from Positions as pos");
                }

                // Report 21 replaces the statement with a per-department attendance summary. The
                // employee filters built above, such as code, active and date bounds, are dropped,
                // and only the division, department and section lists are applied again, here to
                // departments and sections.
                if (search.ReportCode == 21)
                {
                    sqlQuery.Clear();

                    // Each pair of LeaveTransaction joins counts, per department, the transactions
                    // of one VacationCollectCode (1 to 7) on the first and on the second
                    // attendance date. The joins repeat every section row once for each mix of
                    // matched transactions, so count(distinct Serial) counts each transaction once
                    // and the section sums are divided by how often each section repeats.
                    sqlQuery.AppendLine("Select  ROW_NUMBER() OVER(ORDER BY (SELECT 1)) AS SerialNo, Depart.Name as DepartmentName , Depart.DepartmentCode,  ");
                    // Worked example for ActualCount: a department has two open sections with
                    // Actual 5 and 3, and the joins repeat each section 4 times, giving 8 rows.
                    // The sum is (5+3)*4=32, count(*)/distinct sections is 8/2=4, and 32/4 gives
                    // 8. BudgetCount follows the same steps.
                    sqlQuery.AppendLine("sum (sec.Actual) / (count(*) / nullif(count(distinct sec.SectionCode), 0)) as ActualCount,sum (sec.Budget) / (count(*) / nullif(count(distinct sec.SectionCode), 0)) as BudgetCount,count(distinct VTrans1.Serial) as VCount1,count(distinct VTrans2.Serial) as VCount2,");
                    sqlQuery.AppendLine("count(distinct DTrans1.Serial) as DCount1,count(distinct DTrans2.Serial) as DCount2,count(distinct HTrans1.Serial) as HCount1,count(distinct HTrans2.Serial) as HCount2,");
                    sqlQuery.AppendLine("count(distinct STrans1.Serial) as SCount1,count(distinct STrans2.Serial) as SCount2,count(distinct UTrans1.Serial) as UCount1,count(distinct UTrans2.Serial) as UCount2,");
                    sqlQuery.AppendLine("count(distinct ATrans1.Serial) as ACount1,count(distinct ATrans2.Serial) as ACount2,count(distinct OtherTrans1.Serial) as OtherCount1,count(distinct OtherTrans2.Serial) as OtherCount2");
                    sqlQuery.AppendLine(" from  Departments as Depart left outer join Sections  as sec on sec.DepartmentCode = Depart.DepartmentCode");
                    // A transaction matches when its employee belongs to the department and its
                    // FromDate to ToDate range, inclusive at both ends, covers the attendance
                    // date.
                    sqlQuery.AppendLine(" left outer join LeaveTransaction as VTrans1 on VTrans1.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and FromDate<=@FirstAttendaceDate and ToDate >=@FirstAttendaceDate and VTrans1.VacationCode in (select VacationCode from VacationType where VacationCollectCode=1) ");
                    sqlQuery.AppendLine("left outer join LeaveTransaction as VTrans2 on VTrans2.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and VTrans2.FromDate<=@SecondAttendaceDate and VTrans2.ToDate >=@SecondAttendaceDate and VTrans2.VacationCode in (select VacationCode from VacationType where VacationCollectCode=1) ");
                    sqlQuery.AppendLine(" left outer join LeaveTransaction as DTrans1 on DTrans1.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and DTrans1.FromDate<=@FirstAttendaceDate and DTrans1.ToDate >=@FirstAttendaceDate and DTrans1.VacationCode in (select VacationCode from VacationType where VacationCollectCode=2) ");
                    sqlQuery.AppendLine("left outer join LeaveTransaction as DTrans2 on DTrans2.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and DTrans2.FromDate<=@SecondAttendaceDate and DTrans2.ToDate >=@SecondAttendaceDate and DTrans2.VacationCode in (select VacationCode from VacationType where VacationCollectCode=2) ");
                    sqlQuery.AppendLine("left outer join LeaveTransaction as HTrans1 on HTrans1.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and HTrans1.FromDate<=@FirstAttendaceDate and HTrans1.ToDate >=@FirstAttendaceDate and HTrans1.VacationCode in (select VacationCode from VacationType where VacationCollectCode=3) ");
                    sqlQuery.AppendLine("left outer join LeaveTransaction as HTrans2 on HTrans2.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine("and HTrans2.FromDate<=@SecondAttendaceDate and HTrans2.ToDate >=@SecondAttendaceDate and HTrans2.VacationCode in (select VacationCode from VacationType where VacationCollectCode=3)");
                    sqlQuery.AppendLine(" left outer join LeaveTransaction as STrans1 on STrans1.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and STrans1.FromDate<=@FirstAttendaceDate and STrans1.ToDate >=@FirstAttendaceDate and STrans1.VacationCode in (select VacationCode from VacationType where VacationCollectCode=4) ");
                    sqlQuery.AppendLine("left outer join LeaveTransaction as STrans2 on STrans2.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and STrans2.FromDate<=@SecondAttendaceDate and STrans2.ToDate >=@SecondAttendaceDate and STrans2.VacationCode in (select VacationCode from VacationType where VacationCollectCode=4) ");
                    sqlQuery.AppendLine("left outer join LeaveTransaction as UTrans1 on UTrans1.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine("and UTrans1.FromDate<=@FirstAttendaceDate and UTrans1.ToDate >=@FirstAttendaceDate and UTrans1.VacationCode in (select VacationCode from VacationType where VacationCollectCode=5) ");
                    sqlQuery.AppendLine("left outer join LeaveTransaction as UTrans2 on UTrans2.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and UTrans2.FromDate<=@SecondAttendaceDate and UTrans2.ToDate >=@SecondAttendaceDate and UTrans2.VacationCode in (select VacationCode from VacationType where VacationCollectCode=5) ");
                    sqlQuery.AppendLine(" left outer join LeaveTransaction as ATrans1 on ATrans1.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and ATrans1.FromDate<=@FirstAttendaceDate and ATrans1.ToDate >=@FirstAttendaceDate and ATrans1.VacationCode in (select VacationCode from VacationType where VacationCollectCode=6) ");
                    sqlQuery.AppendLine("left outer join LeaveTransaction as ATrans2 on ATrans2.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and ATrans2.FromDate<=@SecondAttendaceDate and ATrans2.ToDate >=@SecondAttendaceDate and ATrans2.VacationCode in (select VacationCode from VacationType where VacationCollectCode=6) ");
                    sqlQuery.AppendLine(" left outer join LeaveTransaction as OtherTrans1 on OtherTrans1.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine("and OtherTrans1.FromDate<=@FirstAttendaceDate and OtherTrans1.ToDate >=@FirstAttendaceDate and OtherTrans1.VacationCode in (select VacationCode from VacationType where VacationCollectCode=7) ");
                    sqlQuery.AppendLine("	left outer join LeaveTransaction as OtherTrans2 on OtherTrans2.EmployeeCode in (select EmployeeCode from Employees as emp where  Depart.DepartmentCode = emp.DepartmentCode )");
                    sqlQuery.AppendLine(" and OtherTrans2.FromDate<=@SecondAttendaceDate and OtherTrans2.ToDate >=@SecondAttendaceDate and OtherTrans2.VacationCode in (select VacationCode from VacationType where VacationCollectCode=7) ");
                    // Only open sections count. Because this tests the left-joined section row,
                    // departments with no open section drop out of the summary entirely.
                    sqlQuery.AppendLine("where sec.Closed=0");
                    // Here the division codes filter the department's own DivisionCode rather than
                    // the employee's.
                    if (search.DivisionCodeList != null && (search.DivisionCodeList.Count > 0 || search.DivisionCentralCodeList.Count > 0))
                    {
                        divisionCodes = string.Join(",", search.DivisionCodeList);
                        sqlQuery.AppendLine(search.DivisionCodeList.Count > 0 ? "and  Depart.DivisionCode IN(SELECT val FROM dbo.f_split(@DivisionCodes, ','))" : "and 1=0");
                    }
                    if (search.DepartmentCodeList != null && (search.DepartmentCodeList.Count > 0 || search.DepartmentCentralCodeList.Count > 0))
                    {
                        departmentCodes = string.Join(",", search.DepartmentCodeList);
                        sqlQuery.AppendLine(search.DepartmentCodeList.Count > 0 ? "and  Depart.DepartmentCode IN(SELECT val FROM dbo.f_split(@DepartmentCodes, ','))" : "and 1=0");
                    }

                    if (search.SectionCodeList != null && (search.SectionCodeList.Count > 0 || search.SectionCentralCodeList.Count > 0))
                    {
                        sectionCodes = string.Join(",", search.SectionCodeList);
                        sqlQuery.AppendLine(search.SectionCodeList.Count > 0 ? "and  sec.SectionCode IN(SELECT val FROM dbo.f_split(@SectionCodes, ','))" : "and 1=0");

                    }
                    // Grouping by department yields one summary row per department, ordered by
                    // DepartmentCode.
                    sqlQuery.AppendLine("group by Depart.DepartmentCode,Depart.Arabic_Name,Depart.Name");
                    sqlQuery.AppendLine("order by Depart.DepartmentCode ");
                    sqlQuery.AppendLine("");
                    sqlQuery.AppendLine("");
                    sqlQuery.AppendLine("");
                }



                try
                {
                    // Dapper maps result columns to BranchConsolidatedReportModel by name. One
                    // parameter object covers every report variant, including the attendance dates
                    // that only report 21 uses.
                    result = connection.Query<BranchConsolidatedReportModel>(sqlQuery.ToString(), new
                    {
                        FromEmployeeCode = search.FromEmployeeCode,
                        ToEmployeeCode = search.ToEmployeeCode,
                        IsActive = search.IsActive,
                        HiringFromDate = search.HiringFromDate,
                        HiringToDate = search.HiringToDate,
                        ResignationFromDate = search.ResignationFromDate,
                        ResignationToDate = search.ResignationToDate,
                        FirstAttendaceDate = search.FirstAttendaceDate,
                        SecondAttendaceDate = search.SecondAttendaceDate,
                        DivisionCodes = divisionCodes,
                        DepartmentCodes = departmentCodes,
                        SectionCodes = sectionCodes
                    }).ToList();
                }
                catch (Exception)
                {
                    // Any exception, whether from the SQL text, a missing table or the mapping,
                    // leaves this branch with no rows instead of stopping the other branches.
                    result = new List<BranchConsolidatedReportModel>();
                }

            }
            if (result.Count > 0)
            {
               
                // Branch identity comes from the branch record rather than from the payroll
                // database, and a missing BranchCode is stored as 0.
                result.ForEach(p => p.BranchCode = branchModel.BranchCode.GetValueOrDefault());
                result.ForEach(p => p.BranchArabic_Name = branchModel.NameAr);
                result.ForEach(p => p.BranchName = branchModel.Name);
            }
            return result;

        }
       
        /// <summary>
        /// Replaces each local code list with the local codes whose CentralCode appears in the
        /// matching central list, looked up in this branch's payroll database through f_split, so
        /// it must run after f_split exists. Each lookup opens its own connection. The central
        /// lists themselves are never changed, so each branch resolves them again against its own
        /// data. All three central lists must be non-null, since their Count is read directly.
        /// </summary>
        private void GetCenteralCodes(ConsolidatedReportSearch search,String connection)
        {
            // Each non-empty central list replaces the matching local list, even if the caller
            // also supplied local codes. An empty result then matches no employee.
            if (search.DivisionCentralCodeList.Count > 0)
            {
                var listDivisions = string.Join(",", search.DivisionCentralCodeList);
                using (IDbConnection connection2 = new SqlConnection(connection))
                {

                    var sqlQuery = new StringBuilder();
                    sqlQuery.AppendLine("Select DivisionCode  from Divisions where CentralCode IN(SELECT val FROM dbo.f_split(@DivisionCentralCodes, ','))");

                    // Codes come back as strings. Central codes C1 and C2 are sent as 'C1,C2', and
                    // every division whose CentralCode equals either one is returned.
                    search.DivisionCodeList = connection2.Query<string>(sqlQuery.ToString(), new
                    {
                        DivisionCentralCodes = listDivisions,
                    }).ToList();
                }
            }
            if (search.DepartmentCentralCodeList.Count > 0)
            {
                var listDepartment = string.Join(",", search.DepartmentCentralCodeList);
                using (IDbConnection connection2 = new SqlConnection(connection))
                {

                    var sqlQuery = new StringBuilder();

                    sqlQuery.AppendLine("Select DepartmentCode from Departments where CentralCode IN(SELECT val FROM dbo.f_split(@DepartmentCentralCodes, ','))");

                    // Same lookup for departments; any duplicates in the result pass through
                    // unchanged into the IN filter.
                    search.DepartmentCodeList = connection2.Query<string>(sqlQuery.ToString(), new
                    {
                        DepartmentCentralCodes = listDepartment,
                    }).ToList();
                }
            }
            if (search.SectionCentralCodeList.Count > 0)
            {
                var listSection = string.Join(",", search.SectionCentralCodeList);

                using (IDbConnection connection2 = new SqlConnection(connection))
                {

                    var sqlQuery = new StringBuilder();
                    sqlQuery.AppendLine("Select SectionCode from Sections where CentralCode IN(SELECT val FROM dbo.f_split(@SectionCentralCodes, ','))");

                    // Same lookup for sections. An empty result makes the section filter in
                    // GetresultByBranch exclude every row.
                    search.SectionCodeList = connection2.Query<string>(sqlQuery.ToString(), new
                    {
                        SectionCentralCodes = listSection,
                    }).ToList();
                }
            }

        }
    }
}
