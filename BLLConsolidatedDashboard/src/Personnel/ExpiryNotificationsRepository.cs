/*
 * Builds per-branch dashboard figures and employee lists about expiring documents, and about
 * documents with no record, by querying each branch's payroll database directly with Dapper.
 * Branch records come from a BranchRepository built from the stored client connection string and
 * client code. Each branch supplies a payroll server and database name, and the credentials come
 * from the PayrollUserId and PayrollPassword app settings. The two statistics methods visit every
 * searched branch, record one count per branch, and only then turn each count into a share of the
 * total for charts. The two table methods query the single branch named by search.BranchCode and
 * return employee rows, and search.ExpiryNotificationCode decides which category queries run.
 */
using BLL.Base;
using BLL.Common;
using Dapper;
using Models.Base;
using Models.ConsolidatedDashboard;
using Models.ConsolidatedDashboard.Personnel;
using Models.ConsolidatedDashboard.Resources;
using Models.DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.ConsolidatedDashboard.Personnel
{
    /// <summary>
    /// Each method here opens its own SqlConnection for the branch it is querying and disposes it
    /// before returning, so no connection is kept between calls and the methods can be called in
    /// any order.
    /// </summary>
    public class ExpiryNotificationsRepository : BaseRepository
    {
        /// <summary>
        /// Client code handed to every BranchRepository the methods create; it is stored once here
        /// and never changed.
        /// </summary>
        private readonly string _clientCode;
        /// <summary>
        /// Connection string that BranchRepository uses to read branch records; it is separate from
        /// the connectionString passed to the base class, and the payroll connection strings are
        /// built per branch instead.
        /// </summary>
        private readonly string _clientConnectionString;

        /// <summary>
        /// connectionString and languageId go to BaseRepository, and the LanguageId read throughout
        /// the methods comes from there; it picks English or Arabic names for branches and
        /// sections.
        /// </summary>
        public ExpiryNotificationsRepository(string clientConnectionString, string connectionString, string clientCode, Languages languageId) : base(connectionString, languageId)
        {
            _clientCode = clientCode;
            _clientConnectionString = clientConnectionString;
        }
        #region Statistics

        /// <summary>
        /// Counts, for each searched branch, the employees whose document of the chosen category
        /// has an expiry date between FromDate and ToDate inclusive. It returns one ChartModel per
        /// branch that was queried without error, holding the raw count and that count's share of
        /// the grand total. Branches are queried one at a time, each inside its own try block, so
        /// one unreachable payroll database does not stop the rest. Shares can only be computed
        /// after every branch is counted, which is why there are two loops.
        /// </summary>
        public List<ChartModel> GetExpiryNotificationsExpiredStatistics(ExpiryNotificationSearch search)
        {
            var source = new List<ChartModel>();
            // Created per call from the stored client connection string and code; the branches it
            // returns decide which payroll databases are visited and in what order the chart
            // entries appear.
            var _branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            // This lookup sits outside the per-branch try block, so an exception here propagates
            // to the caller instead of being written to the console.
            var branchesList = _branchRepository.GetBranchesByIds(search.SrchBranches);
            // Sum of counts over the branches queried without error; it is a double so that the
            // later division gives a fraction instead of integer division.
            double totalExpiredCount = 0;
            // Holds branch entries until the grand total is known; they are copied into source
            // afterwards with their value filled in.
            var expiryNotificationlist = new List<ChartModel>();

            foreach (var branch in branchesList)
            {
                try
                {
                    // Server and database name come from the branch record and are joined into the
                    // connection string below.
                    var payrollDataBaseName = branch.PayrollDataBaseName;
                    var payrollServerName = branch.PayrollServerName;
                    // The connection string is concatenated from branch fields and app settings.
                    // The using block disposes the connection at the end of each branch's
                    // iteration, and Dapper opens the closed connection for each query and closes
                    // it again afterwards.
                    using (var conDynamic = new SqlConnection(
                        "data source=" + payrollServerName + ";" +
                        "initial catalog=" + payrollDataBaseName + ";" +
                        "persist security info=True;" +
                        "user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";" +
                        "password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; " +
                        " MultipleActiveResultSets=True;App=EntityFramework;"))
                    {
                        // Parameter object shared by the category queries; Dapper binds its
                        // fromDate and todate properties to @fromdate and @todate in the SQL.
                        var dy = new { fromDate = search.FromDate, todate = search.ToDate, belongsToSection = search.SectionCodes, employeeCode = search.EmployeeCodes };
                        // Starts at zero so that a branch for which no category block runs is
                        // still recorded, with count 0.
                        int? dcount = 0;

                        // A null code lets every category block run; otherwise only the block
                        // whose enum value equals the code runs. This probation count is the only
                        // one here that filters on Active = 1, and both date bounds are inclusive.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertABEmployeeProbationCountry)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(EmployeeCode) from [dbo].[Employees] where ProbationDate >= @fromdate and ProbationDate <= @todate and Active = 1 "
                            + string.Format("", string.Empty),
                            dy).FirstOrDefault();
                        }
                        // Counts Employees rows whose ContractExpireDate lies in the window; no
                        // Active filter is applied.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertC3EmpContractExpirationCountry)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(EmployeeCode) from [dbo].[Employees] where ContractExpireDate >= @fromdate and ContractExpireDate <= @todate "
                            + string.Format("", string.Empty),
                            dy).FirstOrDefault();
                        }
                        // Counts Employees rows whose IdExpireDate lies in the window; no Active
                        // filter is applied.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertC4EmpIDExpirationCountry)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(EmployeeCode) from [dbo].[Employees] where IdExpireDate >= @fromdate and IdExpireDate <= @todate "
                            + string.Format("", string.Empty),
                            dy).FirstOrDefault();
                        }
                        // From here on the dates live in a separate document table inner-joined to
                        // Employees on EmployeeCode, so only document rows whose employee exists
                        // are counted. An employee with two rows in the window counts twice,
                        // because COUNT counts rows.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD1)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(src.EmployeeCode) from [dbo].[MilitaryData] src " +
                            "Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode " +
                            "where src.MilitaryExpireDate >= @fromdate and src.MilitaryExpireDate <= @todate "
                            + string.Format("", "emp."),
                            dy).FirstOrDefault();
                        }
                        // Same pattern against HealthCard, filtering on its ExpireDate column.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD2)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(src.EmployeeCode) from [dbo].[HealthCard] src " +
                            "Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode " +
                            "where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate "
                            + string.Format("", "emp."),
                            dy).FirstOrDefault();
                        }
                        // Same pattern against EmployeeDrivingLicence, using
                        // DrivingLicenceExpireDate as the date column.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD3)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(src.EmployeeCode) from [dbo].[EmployeeDrivingLicence] src " +
                            "Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode " +
                            "where src.DrivingLicenceExpireDate >= @fromdate and src.DrivingLicenceExpireDate <= @todate "
                            + string.Format("", "emp."),
                            dy).FirstOrDefault();
                        }
                        // EmployeesExtend is linked to Employees through EmployeeExtendCode
                        // instead of EmployeeCode, and this category filters on its ExpireDate
                        // column.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD30)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(src.EmployeeExtendCode) from [dbo].[EmployeesExtend] src " +
                            "Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeExtendCode " +
                            "where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate "
                            + string.Format("", "emp."),
                            dy).FirstOrDefault();
                        }
                        // Same pattern against RescueCertificate on ExpireDate.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD4)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(src.EmployeeCode) from [dbo].[RescueCertificate] src " +
                            "Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode " +
                            "where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate "
                            + string.Format("", "emp."),
                            dy).FirstOrDefault();
                        }
                        // Same pattern against SkillTestCertificate on ExpireDate.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD5)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(src.EmployeeCode) from [dbo].[SkillTestCertificate] src " +
                            "Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode " +
                            "where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate "
                            + string.Format("", "emp."),
                            dy).FirstOrDefault();
                        }
                        // Same pattern against MarineCertificate on ExpireDate.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD6)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(src.EmployeeCode) from [dbo].[MarineCertificate] src " +
                            "Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode " +
                            "where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate "
                            + string.Format("", "emp."),
                            dy).FirstOrDefault();
                        }
                        // Same pattern against EmployeeCriminalInvestigation on ExpireDate.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD7)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(src.EmployeeCode) from [dbo].[EmployeeCriminalInvestigation] src " +
                            "Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode " +
                            "where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate "
                            + string.Format("", "emp."),
                            dy).FirstOrDefault();
                        }
                        // Same pattern against WorkPermissions on ExpireDate.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD8)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(src.EmployeeCode) from [dbo].[WorkPermissions] src " +
                            "Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode " +
                            "where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate "
                            + string.Format("", "emp."),
                            dy).FirstOrDefault();
                        }
                        // Uses the same EmployeesExtend table and join as AlertD30, but filters on
                        // ResidenceExpireDate.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD9)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(src.EmployeeExtendCode) from [dbo].[EmployeesExtend] src " +
                            "Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeExtendCode " +
                            "where src.ResidenceExpireDate >= @fromdate and src.ResidenceExpireDate <= @todate "
                            + string.Format("", "emp."),
                            dy).FirstOrDefault();
                        }
                        // Both bounds are shifted back 60 years and compared with BirthDate, so
                        // this counts employees whose 60th birthday falls in the search window.
                        // For example, a window running from some day in year Y to a day in year Z
                        // matches birth dates on the same days in years Y-60 and Z-60. It needs
                        // its own parameter object because the bounds differ from dy.
                        if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD10)
                        {
                            dcount = conDynamic.Query<int?>(
                            "SELECT Count(EmployeeCode) from [dbo].[Employees] where BirthDate >= @fromdate and BirthDate <= @todate ",
                            new { fromDate = search.FromDate.AddYears(-60), todate = search.ToDate.AddYears(-60), belongsToSection = search.SectionCodes, employeeCode = search.EmployeeCodes }
                            ).FirstOrDefault();
                        }
                        // GetValueOrDefault turns a null query result into 0 before it is added to
                        // the total.
                        totalExpiredCount = totalExpiredCount + (double)dcount.GetValueOrDefault();
                        // The label is branch.Name when the language is English and NameAr for any
                        // other language. FieldCode and color tie the chart slice back to its
                        // branch.
                        expiryNotificationlist.Add(new ChartModel()
                        {
                            category = LanguageId == Languages.English ? branch.Name : branch.NameAr,
                            count = dcount.GetValueOrDefault(),
                            FieldCode = branch.BranchCode,
                            color = branch.BranchColor
                        });
                    }
                }
                catch (Exception ex)
                {
                    // A failure to connect or query is only written to the console. That branch
                    // gets no entry and adds nothing to the total, and the loop goes on with the
                    // next branch.
                    Console.WriteLine(ex);
                }
            }
            // Second pass, run once the grand total over all queried branches is known.
            foreach (var branch in expiryNotificationlist)
            {
                // Each share is rounded to two decimals. For example, counts 3 and 1 give a total
                // of 4 and values 0.75 and 0.25, while three equal branches give 0.33 each, so the
                // values need not add up to 1. The count > 0 guard gives zero-count branches 0,
                // and when the total is 0 every count is 0, so the division is never reached.
                branch.value = branch.count > 0 ? Math.Round(branch.count / totalExpiredCount, 2) : 0;
                source.Add(branch);
            }

            // Entries follow the order of branchesList with any failed branches left out; the list
            // is empty when no branch is found.
            return source;
        }

        /// <summary>
        /// Counts, for each searched branch, the employees who have no record of the chosen
        /// category, and returns the same count-and-share ChartModels as the expired statistics.
        /// countryCode is passed to the helpers that give the table name, alias and employee
        /// condition. A query runs only when ExpiryNotificationCode has a value, so with a null
        /// code every branch queried without error is recorded with count 0 and value 0.
        /// </summary>
        public List<ChartModel> GetExpiryNotificationsMissedStatistics(ExpiryNotificationSearch search, string countryCode)
        {
            var source = new List<ChartModel>();
            var _branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branchesList = _branchRepository.GetBranchesByIds(search.SrchBranches);
            double totalExpiredCount = 0;
            var expiryNotificationlist = new List<ChartModel>();

            foreach (var branch in branchesList)
            {
                try
                {
                    var payrollDataBaseName = branch.PayrollDataBaseName;
                    var payrollServerName = branch.PayrollServerName;

                    // Built the same way as in the expired statistics, with a new connection for
                    // each branch that is disposed when that branch is done.
                    using (var conDynamic = new SqlConnection(
                        "data source=" + payrollServerName + "; " +
                        "initial catalog=" + payrollDataBaseName + "; " +
                        "persist security info=True; " +
                        "user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + "; " +
                        "password=" + ConfigurationManager.AppSettings["PayrollPassword"] + ";  " +
                        "MultipleActiveResultSets=True; App=EntityFramework;"))
                    {
                        // Stays zero when no category is chosen, because neither block below runs.
                        int? dcount = 0;

                        // For every category except AlertD8, SUM(CASE ...) adds 1 for each
                        // employee whose position has the category's flag column set to 1 and
                        // whose LEFT JOIN to the document table found no row, because the alias's
                        // EmployeeCode is NULL only in that case. For example, four employees with
                        // the flag set, one of them with no row, give 1. Employees whose flag is
                        // not 1 add 0.
                        if (search.ExpiryNotificationCode.HasValue && search.ExpiryNotificationCode != (int)EmailTemplateCodes.AlertD8)
                        {
                            var qryMSQuery = new StringBuilder();
                            // Column, table and alias names come from the helper methods and are
                            // spliced into the SQL text; they are not bound as parameters.
                            qryMSQuery.AppendLine(" SELECT SUM(CASE WHEN pos." + GetExpiryNotificationColumnNameInPositionTable((EmailTemplateCodes)search.ExpiryNotificationCode) + "=1 AND " + GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode) + ".EmployeeCode IS NULL THEN 1 ELSE 0 END)");
                            qryMSQuery.AppendLine("FROM [dbo].[Employees] emp INNER JOIN [dbo].[Positions] pos ON emp.PositionCode=pos.PositionCode ");
                            qryMSQuery.AppendLine("LEFT JOIN " + GetExpiryNotificationTableName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode) + " " + GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode) + " ON emp.EmployeeCode=" + GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode) + ".EmployeeCode");
                            // WHERE 1=1 lets the text from GetActiveConditionString be appended
                            // directly after it.
                            qryMSQuery.AppendLine(" WHERE 1=1 " + GetActiveConditionString(countryCode, "emp"));
                            // No parameter object is passed because every value is already part of
                            // the SQL text.
                            dcount = conDynamic.Query<int>(qryMSQuery.ToString(), null).FirstOrDefault();
                        }
                        // AlertD8 does not consult Positions. It counts every employee that has a
                        // matching Sections row and no row in the category's table.
                        if (search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD8)
                        {
                            var qry = new StringBuilder();

                            // The WHERE below keeps only rows where the alias's EmployeeCode is
                            // NULL, so ISNULL turns each kept row into 1 and SUM gives the row
                            // count. With no such rows SUM returns NULL, which becomes 0 through
                            // GetValueOrDefault.
                            qry.AppendLine("SELECT SUM(ISNULL(" + GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode) + ".EmployeeCode,1)) FROM [dbo].[Employees] emp Inner Join dbo.Sections sec on emp.SectionCode = sec.SectionCode " +
                                "LEFT JOIN " + GetExpiryNotificationTableName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode) + " " +
                                GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode) + " " +
                                "ON emp.EmployeeCode=" +
                                GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode) + ".EmployeeCode");
                            qry.AppendLine("WHERE " + GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode) + ".EmployeeCode IS NULL " + GetActiveConditionString(countryCode, "emp"));

                            dcount = conDynamic.Query<int?>(
                                qry.ToString(),
                                null).FirstOrDefault();
                        }
                        // Null results are added as 0, the same as in the expired statistics.
                        totalExpiredCount = totalExpiredCount + (double)dcount.GetValueOrDefault();
                        expiryNotificationlist.Add(new ChartModel()
                        {
                            category = LanguageId == Languages.English ? branch.Name : branch.NameAr,
                            count = dcount.GetValueOrDefault(),
                            FieldCode = branch.BranchCode,
                            color = branch.BranchColor
                        });
                    }
                }
                catch (Exception ex)
                {
                    // As in the expired statistics, a failing branch is only logged to the console
                    // and left out of both the list and the total.
                    Console.WriteLine(ex);
                }
            }
            foreach (var branch in expiryNotificationlist)
            {
                // Each share is count divided by the grand total, rounded to two decimals, and a
                // zero count gives 0 without dividing.
                branch.value = branch.count > 0 ? Math.Round(branch.count / totalExpiredCount, 2) : 0;
                source.Add(branch);
            }
            return source;
        }
        #endregion

        #region Tables
        /// <summary>
        /// Returns employee rows for the single branch search.BranchCode whose document of the
        /// chosen category expires inside the window. A null code runs every block, so the rows of
        /// all categories are concatenated in block order. There is no try block, so a connection
        /// or query failure reaches the caller, and if GetById returns null, reading its fields
        /// throws.
        /// </summary>
        public List<ExpiryNotificationModel> GetExpiryNotifications(ExpiryNotificationSearch search)
        {
            var dataSource = new List<ExpiryNotificationModel>();

            var _branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branch = _branchRepository.GetById(search.BranchCode);
            var payrollDataBaseName = branch.PayrollDataBaseName;
            var payrollServerName = branch.PayrollServerName;
            using (var conDynamic = new SqlConnection(
                "data source=" + payrollServerName + ";" +
                "initial catalog=" + payrollDataBaseName + ";" +
                "persist security info=True;" +
                "user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";" +
                "password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; " +
                " MultipleActiveResultSets=True;App=EntityFramework;"))
            {
                // Besides the date bounds, langcode is bound so the SQL can pick the section name
                // in the current language.
                var dy = new { fromDate = search.FromDate, todate = search.ToDate, belongsToSection = search.SectionCodes, langcode = (int)LanguageId, employeeCode = search.EmployeeCodes };

                // Each block builds one SELECT whose columns are aliased to
                // ExpiryNotificationModel property names, such as ExpireDate and SectionName, so
                // that Dapper maps them by name. The inner join to Sections drops employees
                // without a matching section. Like the probation count above, this query keeps
                // only Active = 1 employees.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertABEmployeeProbationCountry)
                {
                    var queryDynamic = new StringBuilder();
                    // The numeric literal in the SELECT tags every row from this block with a
                    // fixed ExpiryNotificationCode, so rows of different categories can be told
                    // apart when a null code returns them all together. When @langcode is 1 the
                    // Arabic section name is used, and the Name column is used otherwise.
                    queryDynamic.AppendLine("SELECT src.EmployeeCode, src.Name, src.Arabic_Name, src.ProbationDate as ExpireDate, 68 as ExpiryNotificationCode, " +
                         "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[Employees] src");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    queryDynamic.AppendLine("where src.ProbationDate >= @fromdate and src.ProbationDate <= @todate and src.Active = 1 ");
                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }

                // Contract expiry rows come straight from Employees, with no Active filter.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertC3EmpContractExpirationCountry)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT src.EmployeeCode, src.Name, src.Arabic_Name, src.ContractExpireDate as ExpireDate, 69 as ExpiryNotificationCode, " +
                         "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[Employees] src");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    queryDynamic.AppendLine("where src.ContractExpireDate >= @fromdate and src.ContractExpireDate <= @todate ");
                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }

                // ID expiry rows come straight from Employees, with no Active filter.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertC4EmpIDExpirationCountry)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT src.EmployeeCode, src.Name, src.Arabic_Name, src.IdExpireDate as ExpireDate, 70 as ExpiryNotificationCode, " +
                         "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[Employees] src");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    queryDynamic.AppendLine("where src.IdExpireDate >= @fromdate and src.IdExpireDate <= @todate ");
                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }

                // From here on EmployeeCode and the names come from the joined Employees row,
                // while ExpireDate comes from the document table. An employee with several rows in
                // the window appears several times.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD1)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.MilitaryExpireDate as ExpireDate, 71 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[MilitaryData] src");
                    queryDynamic.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    queryDynamic.AppendLine("where src.MilitaryExpireDate >= @fromdate and src.MilitaryExpireDate <= @todate ");

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }
                // Health card rows, taking ExpireDate from HealthCard.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD2)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 72 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[HealthCard] src");
                    queryDynamic.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    queryDynamic.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate ");

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }
                // Driving licence rows, selecting DrivingLicenceExpireDate as ExpireDate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD3)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.DrivingLicenceExpireDate as ExpireDate, 73 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[EmployeeDrivingLicence] src");
                    queryDynamic.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    queryDynamic.AppendLine("where src.DrivingLicenceExpireDate >= @fromdate and src.DrivingLicenceExpireDate <= @todate ");

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }
                // EmployeesExtend joins on EmployeeExtendCode, and this category takes its
                // ExpireDate column.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD30)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 74 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[EmployeesExtend] src");
                    queryDynamic.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeExtendCode");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    queryDynamic.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate ");

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }
                // Rescue certificate rows, taking ExpireDate from RescueCertificate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD4)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 75 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[RescueCertificate] src");
                    queryDynamic.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    queryDynamic.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate ");

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }
                // Skill test certificate rows, taking ExpireDate from SkillTestCertificate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD5)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 76 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[SkillTestCertificate] src");
                    queryDynamic.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    queryDynamic.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate ");

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }
                // Marine certificate rows, taking ExpireDate from MarineCertificate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD6)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 77 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[MarineCertificate] src");
                    queryDynamic.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    queryDynamic.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate ");

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }
                // Criminal investigation rows, taking ExpireDate from
                // EmployeeCriminalInvestigation.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD7)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 78 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[EmployeeCriminalInvestigation] src");
                    queryDynamic.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    queryDynamic.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate ");

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }
                // Work permission rows, taking ExpireDate from WorkPermissions.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD8)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 79 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[WorkPermissions] src");
                    queryDynamic.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    queryDynamic.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate ");

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }

                // Same table and join as AlertD30, but ResidenceExpireDate is selected as
                // ExpireDate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD9)
                {
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ResidenceExpireDate as ExpireDate, 80 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[EmployeesExtend] src");
                    queryDynamic.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeExtendCode");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    queryDynamic.AppendLine("where src.ResidenceExpireDate >= @fromdate and src.ResidenceExpireDate <= @todate ");

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), dy).ToList();
                    dataSource.AddRange(list);
                }

                // The rows shown are employees whose 60th birthday falls in the window.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD10)
                {
                    var queryDynamic = new StringBuilder();
                    // DATEADD adds 60 years to BirthDate, so the ExpireDate shown is the 60th
                    // birthday, while the WHERE compares the raw BirthDate with bounds shifted
                    // back 60 years in C#. The two shifts cancel out.
                    queryDynamic.AppendLine("SELECT src.EmployeeCode, src.Name, src.Arabic_Name, DATEADD(year, 60, src.BirthDate) as ExpireDate, 81 as ExpiryNotificationCode, " +
                        "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[Employees] src");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    queryDynamic.AppendLine("where src.BirthDate >= @fromdate and src.BirthDate <= @todate ");
                    // A separate parameter object carries the shifted bounds, plus langcode for
                    // the section name.
                    var data = new { fromDate = search.FromDate.AddYears(-60), todate = search.ToDate.AddYears(-60), langcode = (int)LanguageId };

                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), data).ToList();
                    dataSource.AddRange(list);
                }
            }

            // May hold the same employee several times, once for each matching document row or
            // category.
            return dataSource;
        }

        /// <summary>
        /// Lists employees of the single branch search.BranchCode who have no record in the chosen
        /// category's table. A null code runs neither block and returns an empty list. For
        /// categories other than AlertD8, only employees whose position has the category flag set
        /// to 1 are listed, while AlertD8 checks every employee with a section. Failures and a null
        /// branch propagate as in GetExpiryNotifications.
        /// </summary>
        public List<ExpiryNotificationModel> GetMissedNotifications(ExpiryNotificationSearch search, string countryCode)
        {
            var source = new List<ExpiryNotificationModel>();
            var _branchRepository = new BranchRepository(_clientConnectionString, _clientCode, LanguageId);
            var branch = _branchRepository.GetById(search.BranchCode);
            var payrollDataBaseName = branch.PayrollDataBaseName;
            var payrollServerName = branch.PayrollServerName;
            using (var conDynamic = new SqlConnection(
                "data source=" + payrollServerName + ";" +
                "initial catalog=" + payrollDataBaseName + ";" +
                "persist security info=True;" +
                "user id=" + ConfigurationManager.AppSettings["PayrollUserId"] + ";" +
                "password=" + ConfigurationManager.AppSettings["PayrollPassword"] + "; " +
                " MultipleActiveResultSets=True;App=EntityFramework;"))
            {
                // Only langcode is bound; the category code and all table, alias and column names
                // are spliced into the SQL text.
                var data = new { langcode = (int)LanguageId };

                if (search.ExpiryNotificationCode.HasValue && search.ExpiryNotificationCode != (int)EmailTemplateCodes.AlertD8)
                {
                    // Here the alias and table name are requested with the country code "EG"
                    // regardless of the countryCode argument, while the condition appended later
                    // uses countryCode.
                    string expiryNotificationTableAlias = GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, "EG");
                    string expiryNotificationTableName = GetExpiryNotificationTableName((EmailTemplateCodes)search.ExpiryNotificationCode, "EG");
                    string expiryNotificationTableColumnNameInPositionCatalog = GetExpiryNotificationColumnNameInPositionTable((EmailTemplateCodes)search.ExpiryNotificationCode);
                    var queryDynamic = new StringBuilder();
                    // The requested code is concatenated into the SELECT, so every row carries it.
                    // No ExpireDate column is selected, since these employees have no record to
                    // take a date from, so the query leaves that property unset.
                    queryDynamic.AppendLine("SELECT src.EmployeeCode, src.Name, src.Arabic_Name, " + search.ExpiryNotificationCode +
                                            " as ExpiryNotificationCode, " + 
                                            "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[Employees] src");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    queryDynamic.AppendLine("INNER JOIN [dbo].[Positions] pos ON src.PositionCode=pos.PositionCode");
                    // The LEFT JOIN combined with the IS NULL test below keeps only employees with
                    // no matching row in the category's table.
                    queryDynamic.AppendLine("LEFT JOIN " + expiryNotificationTableName + " " + expiryNotificationTableAlias + " ON src.EmployeeCode=" + expiryNotificationTableAlias + ".EmployeeCode");
                    // The position flag column must equal 1, so employees whose position lacks the
                    // flag are never listed, even without a record.
                    queryDynamic.AppendLine(" WHERE  pos." + expiryNotificationTableColumnNameInPositionCatalog + "=1 AND " + expiryNotificationTableAlias + ".EmployeeCode IS NULL ");
                    // Appended on its own line after the WHERE conditions, the same way the
                    // statistics query appends it.
                    queryDynamic.AppendLine(GetActiveConditionString(countryCode, "src"));
                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), data).ToList();
                    source.AddRange(list);
                }
                // For AlertD8 the helpers receive the countryCode argument, and Positions is not
                // joined, so no position flag is checked.
                if (search.ExpiryNotificationCode == (int)EmailTemplateCodes.AlertD8)
                {
                    string expiryNotificationTableAlias = GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode);
                    string expiryNotificationTableName = GetExpiryNotificationTableName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode);
                    var queryDynamic = new StringBuilder();
                    queryDynamic.AppendLine("SELECT src.EmployeeCode, src.Name, src.Arabic_Name, " + search.ExpiryNotificationCode +
                                            " as ExpiryNotificationCode, " +
                                            "case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    queryDynamic.AppendLine("from [dbo].[Employees] src");
                    queryDynamic.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    queryDynamic.AppendLine("LEFT JOIN " + expiryNotificationTableName + " " + expiryNotificationTableAlias + " ON src.EmployeeCode=" + expiryNotificationTableAlias + ".EmployeeCode");
                    // Keeps employees whose LEFT JOIN found no row; the condition text follows on
                    // the next line.
                    queryDynamic.AppendLine("where " + expiryNotificationTableAlias + ".EmployeeCode IS NULL ");
                    queryDynamic.AppendLine(GetActiveConditionString(countryCode, "src"));
                    var list = conDynamic.Query<ExpiryNotificationModel>(queryDynamic.ToString(), data).ToList();
                    source.AddRange(list);
                }
            }

            // Empty when the code is null or when every employee has a record.
            return source;
        }
        /// <summary>
        /// Returns a fixed list of six categories, each with its enum value as code, a localized
        /// name read from DashboardRes on each call, and a hex colour for display.
        /// </summary>
        private static List<LookupModel> GetMissedNotificationsCategories()
        {
            // The list order is the order in which callers receive the categories; only these six
            // codes are included.
            return new List<LookupModel>
            {
                new LookupModel(){LookupCode = (int) EmailTemplateCodes.AlertD2, LookupName =DashboardRes.MsgHealthCard, Color = "#abbac3" },
                new LookupModel(){LookupCode = (int) EmailTemplateCodes.AlertD3, LookupName =DashboardRes.MsgDrivingLicense, Color = "#c43a30" },
                new LookupModel(){LookupCode = (int) EmailTemplateCodes.AlertD4, LookupName =DashboardRes.MsgRescueCertificate, Color = "#aa2a59" },
                new LookupModel(){LookupCode = (int) EmailTemplateCodes.AlertD5, LookupName =DashboardRes.MsgSkillTestCertificate, Color = "#696969" },
                new LookupModel(){LookupCode = (int) EmailTemplateCodes.AlertD6, LookupName =DashboardRes.MsgMarineCertificate, Color = "#845f0d" },
                new LookupModel(){LookupCode = (int) EmailTemplateCodes.AlertD8, LookupName =DashboardRes.MsgWorkPermissions, Color = "#b74635" }
            };
        }
        #endregion
    }
}
