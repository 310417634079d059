/*
 * Builds appraisal report rows for a dashboard by running SQL Server queries through Dapper and
 * mapping every result into EmployeeEvaluationCategoryReport, a type that serves both as the
 * holder for query results and as the output row. Most public methods follow the same two-step
 * path. A first query selects evaluation rows for an evaluation type and period, with optional
 * filters. The codes it returns are joined into one comma-separated string, and a second query
 * expands that string with dbo.f_split to fetch the matching category, item or comment rows. The
 * presidents report passes its rows to one of four private helpers, and each helper appends one
 * summary row per group manager to a list that the caller owns. Calls share nothing except the
 * connection string and language held by the base class.
 */
namespace BLL.Dashboard.Appraisal
{
    using BLL.Base;
    using Dapper;
    using Models.Base;
    using Models.Dashboard.Appraisal;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;
   

    /// <summary>
    /// Every query here is a SELECT, so the class only reads data. Each public method opens its own
    /// connection and disposes of it before returning.
    /// </summary>
    public class EmployeeEvaluationCategoryRepository : BaseRepository
    {
        #region Constructors


        /// <summary>
        /// Both arguments go to BaseRepository; the ConnectionString and LanguageId that the
        /// methods below read come from there.
        /// </summary>
        public EmployeeEvaluationCategoryRepository(string connectionString, Languages languageId) : base(connectionString, languageId)
        {
        }

        #endregion


        #region Methods

        /// <summary>
        /// Returns one row per evaluation category of the matching evaluations, each merged with
        /// the evaluated employee's details. Evaluation headers are read first, then their
        /// categories, and the two are joined in memory on EmployeeEvaluationCode. The languageId
        /// argument, not the base LanguageId, chooses the names: En gives English category and
        /// employee names, and any other value gives Arabic. A non-null employeeCode narrows the
        /// result to that employee and userEmployees is then ignored; otherwise only employees
        /// listed in userEmployees are included.
        /// </summary>
        public List<EmployeeEvaluationCategoryReport> GetEmployeeEvaluationCategoryReport(int evaluationPeriodCode, int evaluationTypeCode, Languages languageId,string? departmentCode, int? employeeCode, List<int> userEmployees, byte? locationCode)
        {
            using IDbConnection cnn = new SqlConnection(ConnectionString);
            StringBuilder sql = new StringBuilder();
            // The aliases put the department's and position's Arabic_Name into the DepartmentCode
            // and PositionCode properties, so those two fields hold Arabic text in either
            // language.
            sql.AppendLine("SELECT  EmployeeEvaluationCode ,empEval.EmployeeCode,EvaluationTypeCode,dept.Arabic_Name as DepartmentCode,emp.Name ,emp.Arabic_Name,empEval.SectionCode,empEval.DivisionCode,Percentage,pos.Arabic_Name as  PositionCode ");
            sql.AppendLine(" from appraisal.EmployeeEvaluation as empEval ");
            sql.AppendLine("Inner Join [dbo].[Employees] emp on empEval.EmployeeCode = emp.EmployeeCode");
            sql.AppendLine("Inner Join [dbo].[Departments] as dept on dept.DepartmentCode = emp.DepartmentCode");
            sql.AppendLine("Inner Join [dbo].[Positions] as pos on pos.PositionCode = emp.PositionCode");
            sql.AppendLine("where  EvaluationTypeCode=@EvaluationTypeCode ");
            sql.AppendLine("and EvaluationPeriodCode=@EvaluationPeriodCode");
            // Evaluations flagged NotEvaluated are excluded from this report entirely.
            sql.AppendLine("and NotEvaluated=0");
            // A null or empty department code adds no department clause, so every department is
            // included.
            if (!string.IsNullOrEmpty(departmentCode))
            {
                sql.AppendLine("and empEval.DepartmentCode = @DepartmentCode");
            }
            if (employeeCode != null)
            {
                sql.AppendLine("and empEval.EmployeeCode=@EmployeeCode");
            }
            else
            {
                // With no single employee requested, the userEmployees list is sent as one
                // comma-separated string and expanded by dbo.f_split into the IN set. For example,
                // [5, 9] is sent as "5,9".
                sql.AppendLine("and empEval.EmployeeCode IN(SELECT val FROM dbo.f_split(@userEmployees, ','))");
            }

            // Both null and 0 mean no location filter; any other value restricts on the employee's
            // current location in Employees.
            if (locationCode is not null && locationCode != 0)
                sql.AppendLine("and emp.LocationCode=@LocationCode");
            // The parameter object always carries all six values, whichever clauses were appended
            // above; the SQL text decides which of them are referenced.
            var employeeEvaluation = cnn.Query<EmployeeEvaluationCategoryReport>(sql.ToString(),
                new { EvaluationTypeCode = evaluationTypeCode, EvaluationPeriodCode = evaluationPeriodCode, DepartmentCode = departmentCode, EmployeeCode = employeeCode,LocationCode= locationCode , userEmployees = string.Join(",",userEmployees) }).ToList();
           

            // The header codes become the key set for the category query. If no header matched,
            // the joined string is empty.
            var employeeEvaluationCodes = employeeEvaluation.Select(p => p.EmployeeEvaluationCode).ToList();
            string employeeEvaluationStr = string.Join(",", employeeEvaluationCodes);
            StringBuilder sql1 = new StringBuilder();
            sql1.AppendLine("SELECT  EmployeeEvaluationCode,evalCategory.AppraisalCategoryCode ,TargetPercentage,ActualPercentage,category.Arabic_Name as CategoryArName ,category.Name as CategoryEnName  ");
            sql1.AppendLine("from appraisal.EmployeeEvaluationCategory as evalCategory ");
            sql1.AppendLine("Inner Join appraisal.AppraisalCategory category on category.AppraisalCategoryCode = evalCategory.AppraisalCategoryCode");
            // Categories are selected only by evaluation code; the type, period, department and
            // location filters reach them through the header set.
            sql1.AppendLine("Where EmployeeEvaluationCode IN(SELECT val FROM dbo.f_split(@EmployeeEvaluationCodes, ','))");
            var employeeEvaluationCategoryReport = cnn.Query <EmployeeEvaluationCategoryReport>(sql1.ToString(), new {EmployeeEvaluationCodes= employeeEvaluationStr }).ToList();
            var list = new List<EmployeeEvaluationCategoryReport>();
            foreach (var employeeEvaluationCategory in employeeEvaluationCategoryReport)
            {

                // Each category row was fetched using a code from the header list, so every lookup
                // by EmployeeEvaluationCode finds its header. Each employee field is fetched with
                // its own linear scan plus FirstOrDefault, which is six scans of the header list
                // per category row.
                list.Add(new EmployeeEvaluationCategoryReport
                {


                    AppraisalCategoryName = languageId == Languages.En ? employeeEvaluationCategory.CategoryEnName : employeeEvaluationCategory.CategoryArName,
                    ActualPercentage = employeeEvaluationCategory.ActualPercentage,
                    TargetPercentage = employeeEvaluationCategory.TargetPercentage,
                    ModifiedBy = employeeEvaluationCategory.EmployeeEvaluationCode,
                    ModificationDate = employeeEvaluationCategory.ModificationDate,
                    ModificationDateHijri = employeeEvaluationCategory.ModificationDateHijri,
                    EmployeeName = languageId == Languages.En ? employeeEvaluation.Where(p => p.EmployeeEvaluationCode == employeeEvaluationCategory.EmployeeEvaluationCode).Select(p => p.Name).FirstOrDefault() : employeeEvaluation.Where(p => p.EmployeeEvaluationCode == employeeEvaluationCategory.EmployeeEvaluationCode).Select(p => p.Arabic_Name).FirstOrDefault(),
                    Percentage = employeeEvaluation.Where(p => p.EmployeeEvaluationCode == employeeEvaluationCategory.EmployeeEvaluationCode).Select(p => p.Percentage).FirstOrDefault(),
                    EmployeeCode = employeeEvaluation.Where(p => p.EmployeeEvaluationCode == employeeEvaluationCategory.EmployeeEvaluationCode).Select(p => p.EmployeeCode).FirstOrDefault(),
                    AppraisalCategoryCode = employeeEvaluationCategory.AppraisalCategoryCode,
                    PositionCode = employeeEvaluation.Where(p => p.EmployeeEvaluationCode == employeeEvaluationCategory.EmployeeEvaluationCode).Select(p => p.PositionCode).FirstOrDefault(),
                    DepartmentCode = employeeEvaluation.Where(p => p.EmployeeEvaluationCode == employeeEvaluationCategory.EmployeeEvaluationCode).Select(p => p.DepartmentCode).FirstOrDefault()


                });
            }
            // Rows keep the order returned by the category query, which has no ORDER BY.
            return list;

        }

        #region evaluationPresidentsReport


        /// <summary>
        /// For each manager of an organisational group, counts how many category evaluations of the
        /// group's other employees that manager has entered and how many have no entries.
        /// Evaluations are first selected for the given type, period and comma-separated category
        /// codes, optionally limited to one department. evaluationGroup then picks the grouping: 1
        /// for section, 2 for department, 3 for division and 4 for location. Any other value, or
        /// finding no matching evaluations, returns an empty list.
        /// </summary>
        public List<EmployeeEvaluationCategoryReport> GetEmployeeEvaluationPresidentsCategoryReport(int evaluationPeriodCode, int evaluationTypeCode, string appraisalCategoryCodes, string? departmentCode, int evaluationGroup)
        {
            // The chosen helper appends into this list and it is returned unchanged, so an unknown
            // evaluationGroup leaves it empty.
            var employeeEvaluationCategoryReport = new List<EmployeeEvaluationCategoryReport>();

            using IDbConnection cnn = new SqlConnection(ConnectionString);
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT  empEval.EmployeeEvaluationCode ,empEval.DepartmentCode,empEval.SectionCode,empEval.DivisionCode,empEval.EmployeeCode,emp.LocationCode");
            sql.AppendLine(" from appraisal.EmployeeEvaluation as empEval  ");
            // Joining the categories yields one row per matching category, so an evaluation with
            // two selected categories appears twice. The helpers only collect codes from these
            // rows, so the repeats do not change their counts.
            sql.AppendLine("Inner Join appraisal.EmployeeEvaluationCategory cat on cat.EmployeeEvaluationCode = empEval.EmployeeEvaluationCode");
            sql.AppendLine("Inner Join Employees as emp on emp.EmployeeCode = empEval.EmployeeCode");
            sql.AppendLine("where  EvaluationTypeCode=@EvaluationTypeCode ");
            // Keeps only evaluations whose stored department equals the employee's current
            // department in Employees.
            sql.AppendLine("and emp.DepartmentCode=empEval.DepartmentCode ");
            sql.AppendLine("and EvaluationPeriodCode=@EvaluationPeriodCode ");
            // appraisalCategoryCodes is a comma-separated list such as "3,7". The helpers reuse it
            // unchanged, so their counts cover the same categories.
            sql.AppendLine("and cat.AppraisalCategoryCode IN(SELECT val FROM dbo.f_split(@AppraisalCategoryCodes, ',')) ");
            if (!string.IsNullOrEmpty(departmentCode))
            {
                sql.AppendLine("and empEval.DepartmentCode=@DepartmentCode");

            }

            var employeeEvaluationLst = cnn.Query<EmployeeEvaluationCategoryReport>(sql.ToString(), new { EvaluationTypeCode = evaluationTypeCode, EvaluationPeriodCode = evaluationPeriodCode, AppraisalCategoryCodes = appraisalCategoryCodes, DepartmentCode = departmentCode }).ToList();
            // Returning early here also skips the manager queries in the helpers.
            if (employeeEvaluationLst.Count == 0)
            {
                return employeeEvaluationCategoryReport;
            }


            if (evaluationGroup == 1) // عن طريق القسم
            {
                GetevaluationGroupSection(appraisalCategoryCodes, employeeEvaluationCategoryReport, cnn, employeeEvaluationLst);
            }
            else if (evaluationGroup == 2) // عن طريق الادارة
            {
                GetevaluationGroupDepart(appraisalCategoryCodes, employeeEvaluationCategoryReport, cnn, employeeEvaluationLst);
            }
            else if (evaluationGroup == 3)
            {
                GetevaluationGroupDivision(appraisalCategoryCodes, employeeEvaluationCategoryReport, cnn, employeeEvaluationLst);
            }
            else if (evaluationGroup == 4) // عن طريق الموقع 
            {
                GetevaluationGroupLocation(appraisalCategoryCodes, employeeEvaluationCategoryReport, cnn, employeeEvaluationLst);
            }


            return employeeEvaluationCategoryReport;
        }

        /// <summary>
        /// Groups by location. It loads the manager of each location found in the rows, then, for
        /// each manager, counts the category evaluations of the other employees in that location.
        /// The inner join drops any location whose ManagerCode has no Employees row, so such a
        /// location produces no output row.
        /// </summary>
        private void GetevaluationGroupLocation(string appraisalCategoryCodes, List<EmployeeEvaluationCategoryReport> employeeEvaluationCategoryReport, IDbConnection cnn, List<EmployeeEvaluationCategoryReport> employeeEvaluationLst)
        {
            // The distinct location codes, joined with commas, limit the manager query to
            // locations that appear in the selected rows.
            var locations = employeeEvaluationLst.Select(p=>p.LocationCode).Distinct().ToList();
            var locationsStr = string.Join(",", locations);



            StringBuilder sqlLocation = new StringBuilder();
            // ManagerCode is aliased to EmployeeCode, so the manager's code lands on the property
            // that the exclusion and evaluator comparisons below use.
            sqlLocation.AppendLine("select ManagerCode as EmployeeCode,Loc.Name as locationName ,Loc.Arabic_Name as locationNameAr,Loc.LocationCode ,emp.Name,emp.Arabic_Name ");
            sqlLocation.AppendLine(" from location as Loc");
            sqlLocation.AppendLine("inner Join Employees as emp on emp.EmployeeCode=Loc.ManagerCode ");
            sqlLocation.AppendLine("where Loc.LocationCode IN(SELECT val FROM dbo.f_split(@LocationCodes, ',')) ");

            var locationManger = cnn.Query<EmployeeEvaluationCategoryReport>(sqlLocation.ToString(), new { LocationCodes = locationsStr }).ToList();

            foreach (var item in locationManger)
            {
                
                var employeeEvaluationCategoryReportLocation = new EmployeeEvaluationCategoryReport();

                // The base LanguageId decides here: Ar gives Arabic names, and any other value
                // gives English.
                employeeEvaluationCategoryReportLocation.EmployeeName = LanguageId == Languages.Ar ? item.Arabic_Name : item.Name;

                // The manager's own evaluation is excluded, so a manager is never counted within
                // the group they manage.
                var employeeCodes = employeeEvaluationLst.Where(p => (p.LocationCode == item.LocationCode) && (p.EmployeeCode != item.EmployeeCode)).Select(p => p.EmployeeEvaluationCode).ToList();

                string employeeCodesStr = string.Join(",", employeeCodes);

                StringBuilder sqlEmployee = new StringBuilder();
                sqlEmployee.AppendLine("SELECT  cat.EmployeeEvaluationCategoryCode ,items.EvaluatedByEmpCode ");
                sqlEmployee.AppendLine(" from appraisal.EmployeeEvaluationCategory as cat  ");
                // The left join keeps categories that have no item rows and gives each of them one
                // row with a null evaluator. Grouping by category and evaluator collapses many
                // items from one evaluator into a single row, so each count below counts
                // categories, not items.
                sqlEmployee.AppendLine(" left  Join appraisal.EmployeeEvaluationItem items on items.EmployeeEvaluationCategoryCode = cat.EmployeeEvaluationCategoryCode");
                sqlEmployee.AppendLine("where EmployeeEvaluationCode IN(SELECT val FROM dbo.f_split(@EmployeeEvaluationCodes, ','))");
                sqlEmployee.AppendLine("and cat.AppraisalCategoryCode IN(SELECT val FROM dbo.f_split(@AppraisalCategoryCodes, ',')) ");
                sqlEmployee.AppendLine("group by cat.EmployeeEvaluationCategoryCode,items.EvaluatedByEmpCode ");
                var employeereportLst = cnn.Query<EmployeeEvaluationCategoryReport>(sqlEmployee.ToString(), new { EmployeeEvaluationCodes = employeeCodesStr, AppraisalCategoryCodes = appraisalCategoryCodes }).ToList();

                // Example: category A has items from the manager (code 7) and from employee 12,
                // and category B has no items. The rows are (A,7), (A,12) and (B,null), so
                // evaluated is 1 and not evaluated is 1. Items entered by anyone other than the
                // manager count toward neither total.
                employeeEvaluationCategoryReportLocation.EmployeeEvaluatedCount = employeereportLst.Count(p => p.EvaluatedByEmpCode == item.EmployeeCode);
                // Counts every row with a null evaluator. This covers categories with no items and
                // also items stored with no EvaluatedByEmpCode.
                employeeEvaluationCategoryReportLocation.EmployeeNotEvaluatedCount = employeereportLst.Count(p => p.EvaluatedByEmpCode == null);

                // GroupByName uses the same language choice as the manager's name.
                employeeEvaluationCategoryReportLocation.GroupByName= LanguageId == Languages.Ar ? item.locationNameAr : item.locationName;
                employeeEvaluationCategoryReport.Add(employeeEvaluationCategoryReportLocation);
            }

           
        }

        /// <summary>
        /// Groups by division, with the same steps as the location helper but using division codes
        /// and the Divisions table. A division whose ManagerCode has no Employees row produces no
        /// output row.
        /// </summary>
        private void GetevaluationGroupDivision(string appraisalCategoryCodes, List<EmployeeEvaluationCategoryReport> employeeEvaluationCategoryReport, IDbConnection cnn, List<EmployeeEvaluationCategoryReport> employeeEvaluationLst)
        {
            var divisionCodes = employeeEvaluationLst.Select(p => p.DivisionCode).Distinct().ToList();
            string divisionCodesStr = string.Join(",", divisionCodes);

            StringBuilder sqlDivision = new StringBuilder();
            // ManagerCode is again aliased to EmployeeCode so that it can be compared with item
            // evaluators and member codes.
            sqlDivision.AppendLine("select ManagerCode as EmployeeCode,Div.Name as DivisionName ,Div.Arabic_Name as DivisionAr,Div.DivisionCode ,emp.Name,emp.Arabic_Name ");
            sqlDivision.AppendLine(" from Divisions as Div");
            sqlDivision.AppendLine("inner Join Employees as emp on emp.EmployeeCode=Div.ManagerCode ");
            sqlDivision.AppendLine("where Div.DivisionCode IN(SELECT val FROM dbo.f_split(@DivisionCodes, ',')) ");

            var divisionManger = cnn.Query<EmployeeEvaluationCategoryReport>(sqlDivision.ToString(), new
            { DivisionCodes = divisionCodesStr }).ToList();

            foreach (var item in divisionManger)
            {
                var divisionMangerRepor = new EmployeeEvaluationCategoryReport();

                divisionMangerRepor.EmployeeName = LanguageId == Languages.Ar ? item.Arabic_Name : item.Name;
                // Members are matched to the division by DivisionCode, and the division manager's
                // own evaluation is excluded.
                var employeeCodes = employeeEvaluationLst.Where(p => (p.DivisionCode == item.DivisionCode) && (p.EmployeeCode != item.EmployeeCode)).Select(p => p.EmployeeEvaluationCode).ToList();

                string employeeCodesStr = string.Join(",", employeeCodes);

                StringBuilder sqlEmployee = new StringBuilder();
                sqlEmployee.AppendLine("SELECT  cat.EmployeeEvaluationCategoryCode ,items.EvaluatedByEmpCode ");
                sqlEmployee.AppendLine(" from appraisal.EmployeeEvaluationCategory as cat  ");
                sqlEmployee.AppendLine(" left  Join appraisal.EmployeeEvaluationItem items on items.EmployeeEvaluationCategoryCode = cat.EmployeeEvaluationCategoryCode");
                sqlEmployee.AppendLine("where EmployeeEvaluationCode IN(SELECT val FROM dbo.f_split(@EmployeeEvaluationCodes, ','))");
                sqlEmployee.AppendLine("and cat.AppraisalCategoryCode IN(SELECT val FROM dbo.f_split(@AppraisalCategoryCodes, ',')) ");
                sqlEmployee.AppendLine("group by cat.EmployeeEvaluationCategoryCode,items.EvaluatedByEmpCode ");
                // This query runs once per manager, so the number of round trips grows with the
                // number of divisions found.
                var employeereportLst = cnn.Query<EmployeeEvaluationCategoryReport>(sqlEmployee.ToString(), new { EmployeeEvaluationCodes = employeeCodesStr, AppraisalCategoryCodes = appraisalCategoryCodes }).ToList();

                // Evaluated counts the (category, evaluator) pairs whose evaluator is this
                // division's manager; not evaluated counts the pairs with a null evaluator.
                divisionMangerRepor.EmployeeEvaluatedCount = employeereportLst.Count(p => p.EvaluatedByEmpCode == item.EmployeeCode);
                divisionMangerRepor.EmployeeNotEvaluatedCount = employeereportLst.Count(p => p.EvaluatedByEmpCode == null);

                divisionMangerRepor.GroupByName= LanguageId == Languages.Ar ? item.DivisionAr : item.DivisionName;
                employeeEvaluationCategoryReport.Add(divisionMangerRepor);
            }
        }

        /// <summary>
        /// Groups by section and is chosen by evaluationGroup 1. It follows the same flow as the
        /// other helpers, keyed by SectionCode against the Sections table.
        /// </summary>
        private void GetevaluationGroupSection(string appraisalCategoryCodes, List<EmployeeEvaluationCategoryReport> employeeEvaluationCategoryReport, IDbConnection cnn, List<EmployeeEvaluationCategoryReport> employeeEvaluationLst)
        {
            var sesctionCodes = employeeEvaluationLst.Select(p => p.SectionCode).Distinct().ToList();

            string sesctionCodesStr = string.Join(",", sesctionCodes);

            StringBuilder sql = new StringBuilder();
            sql.AppendLine("select ManagerCode as EmployeeCode,sec.Name as SectionName ,sec.Arabic_Name as SectionAr,sec.SectionCode ,emp.Name,emp.Arabic_Name ");
            sql.AppendLine(" from Sections as sec");
            sql.AppendLine("inner Join Employees as emp on emp.EmployeeCode=sec.ManagerCode ");
            sql.AppendLine("where sec.SectionCode IN(SELECT val FROM dbo.f_split(@SectionCodes, ',')) ");


            // Only sections found in the rows whose manager exists in Employees come back, and
            // each of them becomes one output row.
            var sectionsMangers = cnn.Query<EmployeeEvaluationCategoryReport>(sql.ToString(), new { SectionCodes = sesctionCodesStr }).ToList();

            foreach (var item in sectionsMangers)
            {
                var employeeEvaluationCategoryReportSection = new EmployeeEvaluationCategoryReport();
                employeeEvaluationCategoryReportSection.EmployeeName = LanguageId == Languages.Ar ? item.Arabic_Name : item.Name;
                // Section members other than the section manager supply the evaluation codes that
                // are counted below.
                var employeeCodes = employeeEvaluationLst.Where(p => (p.SectionCode == item.SectionCode) && (p.EmployeeCode != item.EmployeeCode)).Select(p => p.EmployeeEvaluationCode).ToList();

                string employeeCodesStr = string.Join(",", employeeCodes);

                StringBuilder sqlEmployee = new StringBuilder();
                sqlEmployee.AppendLine("SELECT  cat.EmployeeEvaluationCategoryCode ,items.EvaluatedByEmpCode ");
                sqlEmployee.AppendLine(" from appraisal.EmployeeEvaluationCategory as cat  ");
                sqlEmployee.AppendLine(" left  Join appraisal.EmployeeEvaluationItem items on items.EmployeeEvaluationCategoryCode = cat.EmployeeEvaluationCategoryCode");
                sqlEmployee.AppendLine("where EmployeeEvaluationCode IN(SELECT val FROM dbo.f_split(@EmployeeEvaluationCodes, ','))");
                sqlEmployee.AppendLine("and cat.AppraisalCategoryCode IN(SELECT val FROM dbo.f_split(@AppraisalCategoryCodes, ',')) ");
                sqlEmployee.AppendLine("group by cat.EmployeeEvaluationCategoryCode,items.EvaluatedByEmpCode ");
                var employeereportLst = cnn.Query<EmployeeEvaluationCategoryReport>(sqlEmployee.ToString(), new { EmployeeEvaluationCodes = employeeCodesStr, AppraisalCategoryCodes= appraisalCategoryCodes }).ToList();

                // The evaluated count matches the section manager's code against each pair's
                // evaluator; null evaluators go only into the second count.
                employeeEvaluationCategoryReportSection.EmployeeEvaluatedCount = employeereportLst.Count(p => p.EvaluatedByEmpCode == item.EmployeeCode);
                employeeEvaluationCategoryReportSection.EmployeeNotEvaluatedCount = employeereportLst.Count(p => p.EvaluatedByEmpCode == null);

                employeeEvaluationCategoryReportSection.GroupByName= LanguageId == Languages.Ar ? item.SectionAr : item.SectionName;

                employeeEvaluationCategoryReport.Add(employeeEvaluationCategoryReportSection);

            }
        }

        /// <summary>
        /// Groups by department and is chosen by evaluationGroup 2, keyed by DepartmentCode against
        /// the Departments table. When the caller filtered on one department, the rows contain only
        /// that department, so at most one manager row is produced.
        /// </summary>
        private void GetevaluationGroupDepart(string appraisalCategoryCodes, List<EmployeeEvaluationCategoryReport> employeeEvaluationCategoryReport, IDbConnection cnn, List<EmployeeEvaluationCategoryReport> employeeEvaluationLst)
        {
            var depCodes = employeeEvaluationLst.Select(p => p.DepartmentCode).Distinct().ToList();

            string depCodesStr = string.Join(",", depCodes);

            StringBuilder sql = new StringBuilder();
            sql.AppendLine("select ManagerCode as EmployeeCode,dep.Name as DepartmentName ,dep.Arabic_Name as DepartmentAr,dep.DepartmentCode ,emp.Name,emp.Arabic_Name ");
            sql.AppendLine(" from Departments as dep");
            sql.AppendLine("inner Join Employees as emp on emp.EmployeeCode=dep.ManagerCode ");
            sql.AppendLine("where dep.DepartmentCode IN(SELECT val FROM dbo.f_split(@DepartmentCodes, ',')) ");


            var deptMangers = cnn.Query<EmployeeEvaluationCategoryReport>(sql.ToString(), new { DepartmentCodes = depCodesStr}).ToList();

            foreach (var departmentManger in deptMangers)
            {
                var employeeEvaluationCategoryReportDepartment = new EmployeeEvaluationCategoryReport();
                employeeEvaluationCategoryReportDepartment.EmployeeName = LanguageId == Languages.Ar ? departmentManger.Arabic_Name : departmentManger.Name;

                var depart = departmentManger.DepartmentCode;

                // Members are matched on the manager row's department code, and the department
                // manager's own evaluation is excluded.
                var employeeCodes = employeeEvaluationLst.Where(p => (p.DepartmentCode == depart) && (p.EmployeeCode != departmentManger.EmployeeCode)).Select(p => p.EmployeeEvaluationCode).ToList();

                string employeeCodesStr = string.Join(",", employeeCodes);

                StringBuilder sqlEmployee = new StringBuilder();
                sqlEmployee.AppendLine("SELECT  cat.EmployeeEvaluationCategoryCode ,items.EvaluatedByEmpCode ");
                sqlEmployee.AppendLine(" from appraisal.EmployeeEvaluationCategory as cat  ");
                sqlEmployee.AppendLine(" left  Join appraisal.EmployeeEvaluationItem items on items.EmployeeEvaluationCategoryCode = cat.EmployeeEvaluationCategoryCode");
                sqlEmployee.AppendLine("where EmployeeEvaluationCode IN(SELECT val FROM dbo.f_split(@EmployeeEvaluationCodes, ','))");
                sqlEmployee.AppendLine("and cat.AppraisalCategoryCode IN(SELECT val FROM dbo.f_split(@AppraisalCategoryCodes, ','))");
                sqlEmployee.AppendLine("group by cat.EmployeeEvaluationCategoryCode,items.EvaluatedByEmpCode ");
                var employeereportLst = cnn.Query<EmployeeEvaluationCategoryReport>(sqlEmployee.ToString(), new { EmployeeEvaluationCodes = employeeCodesStr, AppraisalCategoryCodes= appraisalCategoryCodes }).ToList();

                // Evaluated counts the pairs entered by the department manager; items from other
                // evaluators are not counted.
                employeeEvaluationCategoryReportDepartment.EmployeeEvaluatedCount = employeereportLst.Count(p => p.EvaluatedByEmpCode == departmentManger.EmployeeCode);
                employeeEvaluationCategoryReportDepartment.EmployeeNotEvaluatedCount = employeereportLst.Count(p => p.EvaluatedByEmpCode == null);

                employeeEvaluationCategoryReportDepartment.GroupByName = LanguageId == Languages.Ar ? departmentManger.DepartmentAr : departmentManger.DepartmentName;
                employeeEvaluationCategoryReport.Add(employeeEvaluationCategoryReportDepartment);
            }
        }

        #endregion


        #region EmployeeEvaluationCategoriesNotesReport

        /// <summary>
        /// Collects the non-empty comments recorded on the selected categories of evaluations for
        /// an evaluation type and period. Unlike the first report, departmentCodes here is a
        /// comma-separated list of departments, and employeeCode optionally narrows the result to
        /// one evaluated employee. Names come back in Arabic only, whatever the language setting.
        /// </summary>
        public List<EmployeeEvaluationCategoryReport> GetEmployeeEvaluationCategoriesNotesReport(int evaluationPeriodCode, int evaluationTypeCode, string appraisalCategoryCodes, string? departmentCodes, int? employeeCode)
        {
            List<EmployeeEvaluationCategoryReport> result = new List<EmployeeEvaluationCategoryReport>();

            using IDbConnection cnn = new SqlConnection(ConnectionString);
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT  empEval.EmployeeEvaluationCode,cat.EmployeeEvaluationCategoryCode ");
            sql.AppendLine(" from appraisal.EmployeeEvaluation as empEval  ");
            sql.AppendLine("Inner Join appraisal.EmployeeEvaluationCategory cat on cat.EmployeeEvaluationCode = empEval.EmployeeEvaluationCode");
            sql.AppendLine("Inner Join Employees as emp on emp.EmployeeCode = empEval.EmployeeCode");
            sql.AppendLine("where  EvaluationTypeCode=@EvaluationTypeCode ");
            // Applies the same department rule as the presidents report: the stored department
            // must equal the employee's current one.
            sql.AppendLine("and emp.DepartmentCode=empEval.DepartmentCode ");
            sql.AppendLine("and EvaluationPeriodCode=@EvaluationPeriodCode ");
            sql.AppendLine("and cat.AppraisalCategoryCode IN(SELECT val FROM dbo.f_split(@AppraisalCategoryCodes, ',')) ");
            if (!string.IsNullOrEmpty(departmentCodes))
            {
                // A null or empty departmentCodes adds no clause; otherwise the list is expanded
                // by dbo.f_split in the same way as the category codes.
                sql.AppendLine("and empEval.DepartmentCode  IN(SELECT val FROM dbo.f_split(@DepartmentCodes, ',')) ");

            }
            if (employeeCode != null)
            {
                sql.AppendLine("and empEval.EmployeeCode=@EmployeeCode");
            }
 
            var employeeEvaluationLst = cnn.Query<EmployeeEvaluationCategoryReport>(sql.ToString(), new { EvaluationTypeCode = evaluationTypeCode, EvaluationPeriodCode = evaluationPeriodCode, AppraisalCategoryCodes = appraisalCategoryCodes, DepartmentCodes= departmentCodes, EmployeeCode= employeeCode }).ToList();
            // With no matching evaluation categories, the comment query is skipped and an empty
            // list is returned.
            if (employeeEvaluationLst.Count == 0)
            {
                return result;
            }
            // These are category-level codes, one per (evaluation, category) row, and they key the
            // comment query.
            var employeeEvaluationCategoryCodes = employeeEvaluationLst.Select(p => p.EmployeeEvaluationCategoryCode).ToList();
            string employeeEvaluationCategoryCodesStr = string.Join(",", employeeEvaluationCategoryCodes);

            StringBuilder sql1 = new StringBuilder();
            // The aliases put the Arabic name of the employee recorded on the comment row into
            // EmployeeName and the category's Arabic name into AppraisalCategoryName. That
            // employee is joined directly from the comment row, not from the evaluation.
            sql1.AppendLine("SELECT ItemComment.EmployeeCode , ItemComment.Comment ,emp.Arabic_Name as EmployeeName,appraisalCategory.Arabic_Name as AppraisalCategoryName");
            sql1.AppendLine("  from appraisal.EvaluationItemComment as ItemComment  ");
            sql1.AppendLine(" Inner Join Employees as emp on emp.EmployeeCode = ItemComment.EmployeeCode");
            sql1.AppendLine(" Inner Join appraisal.EmployeeEvaluationCategory as cat on cat.EmployeeEvaluationCategoryCode = ItemComment.EmployeeEvaluationCategoryCode");
            sql1.AppendLine("  Inner Join appraisal.AppraisalCategory as appraisalCategory on cat.AppraisalCategoryCode = appraisalCategory.AppraisalCategoryCode");
            // NULL comments fail the != '' comparison just as empty strings do, so only rows with
            // text are returned.
            sql1.AppendLine(" where ItemComment.EmployeeEvaluationCategoryCode IN(SELECT val FROM dbo.f_split(@EmployeeEvaluationCategoryCodes, ',')) and ItemComment.Comment !=''");
            // Grouping removes repeats: the same comment text from the same employee under the
            // same category name appears once, even across different evaluations.
            sql1.AppendLine("group by ItemComment.EmployeeCode , ItemComment.Comment ,emp.Arabic_Name,appraisalCategory.Arabic_Name");
            // The mapped rows replace the empty list created at the start.
            result = cnn.Query<EmployeeEvaluationCategoryReport>(sql1.ToString(), new { EmployeeEvaluationCategoryCodes = employeeEvaluationCategoryCodesStr }).ToList();
 
            return result;




        }


        #endregion

        #endregion

        #region Report

        /// <summary>
        /// Looks up the report name configured for an evaluation type in two steps: first the
        /// type's ReportCode, then that code's name in Reports. Returns string.Empty when the type
        /// has no positive ReportCode, and null when the code matches no row in Reports.
        /// </summary>
        public string GetReportName(int evaluationTypeCode)
        {
            string result = string.Empty;
            using IDbConnection cnn = new SqlConnection(ConnectionString);
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT ReportCode ");
            sql.AppendLine(" from appraisal.EvaluationType as evalType ");
            sql.AppendLine("where  evalType.EvaluationTypeCode=@EvaluationTypeCode ");

            // Query<int?> followed by FirstOrDefault gives null both when the type does not exist
            // and when its ReportCode is NULL.
            var reportCode = cnn.Query<int?>(sql.ToString(), new { EvaluationTypeCode = evaluationTypeCode }).FirstOrDefault();
            if (reportCode != null && reportCode > 0)
            {
                StringBuilder sql1 = new StringBuilder();
                // The base LanguageId is sent as the language parameter. When its value is 1, the
                // main ReportName is returned; otherwise ReportNameEn is returned, falling back to
                // ReportName when it is NULL.
                sql1.AppendLine("SELECT  CASE WHEN  @langCode = 1 THEN  ReportName ELSE COALESCE(ReportNameEn, ReportName) END AS ReportName ");
                sql1.AppendLine(" from Reports");
                sql1.AppendLine("where  ReportCode=@ReportCode ");

                result = cnn.Query<string>(sql1.ToString(),
                new { ReportCode = reportCode, LangCode = base.LanguageId }).FirstOrDefault();
            }

            return result;
        }


        /// <summary>
        /// Builds the detail rows of one employee's final appraisal. A header query reads the
        /// employee, period, type, department, section and position, and a detail query lists the
        /// evaluation's categories with their items, elements, comments and evaluators. Each detail
        /// row is copied into an output row that also carries the header fields, so the header
        /// repeats on every row. The languageId argument is not used here; both English and Arabic
        /// names are returned.
        /// </summary>
        public List<EmployeeEvaluationCategoryReport> GetPerformanceFinalAppraisalReport(int evaluationPeriodCode, int evaluationTypeCode, Languages languageId,int empEvaluated, int employeeCode)
        {
            using IDbConnection cnn = new SqlConnection(ConnectionString);
            StringBuilder sql = new StringBuilder();
            
            sql.AppendLine("SELECT empEval.EmployeeEvaluationCode ,empEval.EmployeeCode,emp.HiringDate,empEval.EvaluationTypeCode,Period.PeriodFromDate,Period.PeriodToDate,");
            sql.AppendLine("dept.Name as Department,dept.Arabic_Name as DepartmentAr,emp.Name ,emp.Arabic_Name,empEval.SectionCode,sec.Name as Section");
            sql.AppendLine(",sec.Arabic_Name as SectionAr,empEval.DivisionCode,Percentage,pos.Name as  Position,pos.Arabic_Name as  PositionAr,emp.LocationCode");
            sql.AppendLine(",evalType.Name as EvaluationTypeName,evalType.Arabic_Name as EvaluationTypeNameAr");
            sql.AppendLine(" from appraisal.EmployeeEvaluation as empEval  ");
            sql.AppendLine("Inner Join appraisal.EvaluationPeriod Period on empEval.EvaluationPeriodCode = Period.EvaluationPeriodCode");
            sql.AppendLine("Inner Join appraisal.EvaluationType evalType on evalType.EvaluationTypeCode = empEval.EvaluationTypeCode");
            sql.AppendLine("Inner Join [dbo].[Employees] emp on empEval.EmployeeCode = emp.EmployeeCode");
            sql.AppendLine("Inner Join [dbo].[Departments] as dept on dept.DepartmentCode = emp.DepartmentCode");
            // All joins in the header query are inner joins, so an employee with no Departments,
            // Sections or Positions row produces no header.
            sql.AppendLine("Inner Join [dbo].[Sections] as sec on sec.SectionCode = emp.SectionCode");
            sql.AppendLine("Inner Join [dbo].[Positions] as pos on pos.PositionCode = emp.PositionCode");
            sql.AppendLine("where  empEval.EvaluationTypeCode=@EvaluationTypeCode ");
            sql.AppendLine("and empEval.EvaluationPeriodCode=@EvaluationPeriodCode");
            sql.AppendLine("and empEval.EmployeeCode=@EmployeeCode");

            // At most one header is expected for an employee, type and period; only the first row
            // is taken.
            var employeeEvaluation = cnn.Query<EmployeeEvaluationCategoryReport>(sql.ToString(),
                new { EvaluationTypeCode = evaluationTypeCode, EvaluationPeriodCode = evaluationPeriodCode, EmployeeCode = employeeCode }).FirstOrDefault();
            // The code stays 0 when no header is found, and 0 is still passed to the detail query.
            int employeeEvaluationCode = 0;
            if (employeeEvaluation !=null)
            {
                employeeEvaluationCode = employeeEvaluation.EmployeeEvaluationCode;
            }
            StringBuilder sql1 = new StringBuilder();
            sql1.AppendLine("SELECT  EmployeeEvaluationCode,evalCategory.AppraisalCategoryCode, category.Arabic_Name as CategoryArName ,category.Name as CategoryEnName ,ItemComment.Comment");
            sql1.AppendLine(" ,item.ActualValue,item.TargetValue,element.Arabic_Name as ElementArName ,element.Name as ElementEnName  ");
            sql1.AppendLine(",elementGroup.Arabic_Name ElementGroupArName,elementGroup.Name ElementGroupEnName  ,emp.Name EvaluatorEn ,emp.Arabic_Name EvaluatorAr");
            sql1.AppendLine(",evalCategory.ActualPercentage,evalCategory.TargetPercentage,category.AppraisalGrade");
            sql1.AppendLine("  from appraisal.EmployeeEvaluationCategory as evalCategory  ");
            sql1.AppendLine("  Inner Join appraisal.AppraisalCategory category on category.AppraisalCategoryCode = evalCategory.AppraisalCategoryCode ");
            // Each left join multiplies the rows. For example, a category with 2 comments and 3
            // items comes back as 6 rows, with each comment paired with each item.
            sql1.AppendLine("left Join appraisal.EvaluationItemComment ItemComment on ItemComment.EmployeeEvaluationCategoryCode = evalCategory.EmployeeEvaluationCategoryCode");
            sql1.AppendLine("left Join appraisal.EmployeeEvaluationItem item on evalCategory.EmployeeEvaluationCategoryCode = item.EmployeeEvaluationCategoryCode");
            sql1.AppendLine("left join Appraisal.AppraisalElement element on element.AppraisalElementCode =item.AppraisalElementCode ");
            sql1.AppendLine("left join Appraisal.AppraisalElementGroup elementGroup on element.AppraisalElementGroupCode =elementGroup.AppraisalElementGroupCode  ");
            sql1.AppendLine("left Join [dbo].[Employees] emp on item.EvaluatedByEmpCode = emp.EmployeeCode");
            sql1.AppendLine("  where EmployeeEvaluationCode =@employeeEvaluationCode");

            // A positive empEvaluated keeps only items entered by that evaluator. Because the
            // condition is in WHERE on a left-joined column, categories with no items from that
            // evaluator disappear entirely. Zero or a negative value returns the items of all
            // evaluators.
            if (empEvaluated > 0)
            {
                sql1.AppendLine(" and item.EvaluatedByEmpCode=@evaluatedByEmpCode");
            }

            var empCategoryReportList = cnn.Query<EmployeeEvaluationCategoryReport>(sql1.ToString(),
                new { employeeEvaluationCode = employeeEvaluationCode, evaluatedByEmpCode = empEvaluated }).ToList();

            var empEvaluationCategoryReportFinalList = new List<EmployeeEvaluationCategoryReport>();
            // Each detail row becomes one output row; the employee, period, organisation and type
            // fields are copied from the single header.
            foreach (var item in empCategoryReportList)
            {
                // The period dates are formatted with "yyyy/MM/dd". In a .NET custom format the
                // slash is replaced by the current culture's date separator, and the current
                // culture's calendar is used.
                empEvaluationCategoryReportFinalList.Add(new EmployeeEvaluationCategoryReport
                {
                    PeriodFromDate= employeeEvaluation.PeriodFromDate,
                    PeriodToDate = employeeEvaluation.PeriodToDate,
                    PeriodFromDateStr = employeeEvaluation.PeriodFromDate.ToString("yyyy/MM/dd"),
                    PeriodToDateStr = employeeEvaluation.PeriodToDate.ToString("yyyy/MM/dd"),
                    EmployeeCode = employeeEvaluation.EmployeeCode,
                    HiringDate = employeeEvaluation.HiringDate,
                    EmployeeName = employeeEvaluation.Name,
                    EmployeeNameAr = employeeEvaluation.Arabic_Name,
                    EvaluatorName = item.EvaluatorEn,
                    EvaluatorNameAr = item.EvaluatorAr,
                    Position = employeeEvaluation.Position,
                    PositionAr = employeeEvaluation.PositionAr,
                    Department = employeeEvaluation.Department,
                    DepartmentAr = employeeEvaluation.DepartmentAr,
                    Section = employeeEvaluation.Section ,
                    SectionAr = employeeEvaluation.SectionAr,
                    LocationCode = employeeEvaluation.LocationCode,
                    EvaluationTypeName = employeeEvaluation.EvaluationTypeName,
                    EvaluationTypeNameAr = employeeEvaluation.EvaluationTypeNameAr,
                    AppraisalCategoryCode = item.AppraisalCategoryCode,
                    AppraisalCategoryName = item.CategoryEnName,
                    AppraisalCategoryNameAr = item.CategoryArName,
                    ElementGroupName = item.ElementGroupEnName,
                    ElementEnName = item.ElementEnName,
                    ElementArName = item.ElementArName,
                    ActualValue = item.ActualValue,
                    TargetValue = item.TargetValue,
                    Comment = item.Comment,
                    AppraisalGrade= item.AppraisalGrade,
                    ActualPercentage = item.ActualPercentage,
                    TargetPercentage = item.TargetPercentage,
                    ModifiedBy = item.EmployeeEvaluationCode,
                    ModificationDate = item.ModificationDate,
                    ModificationDateHijri = item.ModificationDateHijri,
                    Percentage = employeeEvaluation.Percentage

                })    ;
            }

             // Rows keep the detail query's order, which has no ORDER BY.
             return empEvaluationCategoryReportFinalList;
        }



        #endregion
    }
}
