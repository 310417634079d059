/*
 * Reads employee document-expiry data from SQL Server through Dapper and shapes it for a personnel
 * dashboard, either as chart slices (ChartModel) or as per-employee rows
 * (ExpiryNotificationModel). The expiry methods count or list records whose expiry date falls
 * inside the search window, running one SQL query per category. Each category carries a fixed code
 * from 68 to 81, and the same code identifies that category in both the chart output and the list
 * output. The missed-notification methods instead find employees with no row at all in a
 * category's table, building SQL text from base-class helpers that map a category code to a table,
 * an alias, a Positions column and an active-employee condition. Every public method opens and
 * disposes its own connection, so the methods need no call order and share only the connection
 * string and language held by the base class.
 */
namespace BLL.Dashboard.Personnel
{
    using BLL.Base;
    using Dapper;
    using Models.Base;
    using Models.Dashboard;
    using Models.Dashboard.Personnel;
    using Models.Dashboard.Resources;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Expiry Notification Repository
    /// </summary>
    public class ExpiryNotificationsRepository : BaseRepository
    {
        #region => Constructors
        /// <summary>
        /// Both arguments go to BaseRepository. ConnectionString is then used for every connection
        /// here, and LanguageId decides in the list methods whether the Arabic section name column
        /// is selected.
        /// </summary>
        public ExpiryNotificationsRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId) { }
        #endregion

        #region Chart-Statistics Methods
        /// <summary>
        /// Builds a breakdown of documents expiring between search.FromDate and search.ToDate
        /// across fourteen categories. It returns one ChartModel per category with its raw count
        /// and its share of the combined count, rounded to two decimals. Each count is a separate
        /// scalar query on the same connection, and the counts are combined only in C#. When
        /// nothing falls in the window, it returns an empty list.
        /// </summary>
        public List<ChartModel> GetExpiryNotificationsExpiredStatistics(ExpiryNotificationSearch search)
        {
            // On the zero-total path this list is returned while still empty, so callers get no
            // slices rather than fourteen slices with undefined shares.
            List<ChartModel> result = new List<ChartModel>();
            // The connection is never opened explicitly: Dapper opens a closed connection around
            // each Query call and closes it again. The using block disposes the connection when
            // the method leaves, including on the early return.
            using (IDbConnection cnn = new SqlConnection(ConnectionString))
            {
                // Parameters shared by the count queries. Only fromdate, todate and empCodes are
                // referenced in the SQL below, and only the probation, contract and ID counts
                // filter by section through empCodes.
                var baseParas = new { fromdate = search.FromDate, todate = search.ToDate, empCodes = search.SectionCodes, codes = search.EmployeeCodes, empCodesFullOption = search.EmployeeCodesFullOption };

                #region 0. Get Employees Count for (probation expired)
                // Counts active employees whose ProbationDate lies in the window, with both bounds
                // inclusive, and whose SectionCode is among the val values dbo.f_split returns for
                // the section list split on commas. COUNT always yields one row, so FirstOrDefault
                // returns that count, which is 0 when no employee matches.
                var probationCounter = cnn.Query<int>(@"SELECT Count(EmployeeCode) from [dbo].[Employees] where ProbationDate >= @fromdate and ProbationDate <= @todate and Active = 1 and(SectionCode IN(SELECT val FROM dbo.f_split(@empCodes, ','))) ", baseParas).FirstOrDefault();
                #endregion

                #region 1. Get Employees Count for ( Contract expires Soon)
                // Same shape as the probation count but on ContractExpireDate. The result becomes
                // the slice with FieldCode 69.
                var contractCounter = cnn.Query<int>(@"SELECT Count(EmployeeCode) from [dbo].[Employees] where ContractExpireDate >= @fromdate and ContractExpireDate <= @todate and Active = 1 and(SectionCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))  ", baseParas).FirstOrDefault();
                #endregion

                #region 2. Get Employees Count for ( Id expires Soon)
                // Same shape again, on IdExpireDate, feeding FieldCode 70.
                var idCounter = cnn.Query<int>(@"SELECT Count(EmployeeCode) from [dbo].[Employees] where IdExpireDate >= @fromdate and IdExpireDate <= @todate and Active = 1 and(SectionCode IN(SELECT val FROM dbo.f_split(@empCodes, ','))) ", baseParas).FirstOrDefault();
                #endregion

                #region 3. Get Employees Count for ( Military certificate expires Soon)
                // Counts MilitaryData rows in the window whose employee exists and is active; the
                // inner join drops rows whose employee is missing or inactive. Rows are counted
                // rather than distinct employees, so one employee with two qualifying rows adds 2.
                var militaryCounter = cnn.Query<int>(@"SELECT Count(src.EmployeeCode) from [dbo].[MilitaryData] src
	                Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode
	                where src.MilitaryExpireDate >= @fromdate and src.MilitaryExpireDate <= @todate and emp.Active = 1", baseParas).FirstOrDefault();
                #endregion

                #region 4. Get Employees Count for ( HealthCard expires Soon)
                // Health card rows are counted by the HealthCard table's own ExpireDate column,
                // with the same active-employee join. The count feeds FieldCode 72.
                var healthcardCounter = cnn.Query<int>(@"SELECT Count(src.EmployeeCode) from [dbo].[HealthCard] src
	                Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode
	                where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1 ", baseParas).FirstOrDefault();
                #endregion

                #region 5. Get Employees Count for ( Driving License expires Soon)
                // Driving licence rows are filtered on DrivingLicenceExpireDate and feed FieldCode
                // 73.
                var drivingLicenseCounter = cnn.Query<int>(@"SELECT Count(src.EmployeeCode) from [dbo].[EmployeeDrivingLicence] src
	                Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode
	                where src.DrivingLicenceExpireDate >= @fromdate and src.DrivingLicenceExpireDate <= @todate and emp.Active = 1", baseParas).FirstOrDefault();
                #endregion

                #region 6. Get Employees Count for ( Medical Insurance expires Soon)
                // Medical insurance data lives in EmployeesExtend, whose EmployeeExtendCode is
                // joined to Employees.EmployeeCode. Its ExpireDate column drives this count for
                // FieldCode 74.
                var medicalInsuranceCounter = cnn.Query<int>(@"SELECT Count(src.EmployeeExtendCode) from [dbo].[EmployeesExtend] src
	                Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeExtendCode
	                where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1", baseParas).FirstOrDefault();
                #endregion

                #region 7. Get Employees Count for ( Rescue certificate expires Soon)
                // Rescue certificates, FieldCode 75, follow the same join-and-window pattern on
                // RescueCertificate.ExpireDate.
                var rescueCertificateCounter = cnn.Query<int>(@"SELECT Count(src.EmployeeCode) from [dbo].[RescueCertificate] src
	                Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode
	                where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1", baseParas).FirstOrDefault();
                #endregion

                #region 8. Get Employees Count for ( Skill Test certificate expires Soon)
                // Skill test certificates, FieldCode 76, use the same pattern on
                // SkillTestCertificate.ExpireDate.
                var skillTestCertificateCounter = cnn.Query<int>(@"SELECT Count(src.EmployeeCode) from [dbo].[SkillTestCertificate] src
	                Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode
	                where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1", baseParas).FirstOrDefault();
                #endregion

                #region 9. Get Employees Count for ( Marine certificate expires Soon)
                // Marine certificates, FieldCode 77, use the same pattern on
                // MarineCertificate.ExpireDate.
                var marineCertificateCounter = cnn.Query<int>(@"SELECT Count(src.EmployeeCode) from [dbo].[MarineCertificate] src
	                Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode
	                where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1", baseParas).FirstOrDefault();
                #endregion

                #region 10. Get Employees Count for ( Police Test expires Soon)
                // The EmployeeCriminalInvestigation table feeds FieldCode 78, filtered on its
                // ExpireDate.
                var criminalInvestigationCounter = cnn.Query<int>(@"SELECT Count(src.EmployeeCode) from [dbo].[EmployeeCriminalInvestigation] src
	                Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode
	                where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1", baseParas).FirstOrDefault();
                #endregion

                #region 11. Get Employees Count for ( Work Permission expires Soon)
                // WorkPermissions rows feed FieldCode 79, filtered on their ExpireDate.
                var workPermissionCounter = cnn.Query<int>(@"SELECT Count(src.EmployeeCode) from [dbo].[WorkPermissions] src
	                Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode
	                where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1 ", baseParas).FirstOrDefault();
                #endregion

                #region 12. Get Employees Count for ( Residence Expiration expires Soon)
                // Residence reuses EmployeesExtend but reads ResidenceExpireDate. One
                // EmployeesExtend row can therefore add to both this count and the medical
                // insurance count.
                var residenceExpirationCounter = cnn.Query<int>(@"SELECT Count(src.EmployeeExtendCode) from [dbo].[EmployeesExtend] src
	                Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeExtendCode
	                where src.ResidenceExpireDate >= @fromdate and src.ResidenceExpireDate <= @todate and emp.Active = 1", baseParas).FirstOrDefault();
                #endregion

                #region 13. Get Employees Count for ( Retirement Notification)
                // Retirement is found by shifting the search window back 60 years and matching
                // BirthDate, so each counted employee reaches age 60 inside the original window.
                // For example, a window covering the coming month matches birth dates in that same
                // month sixty years earlier. AddYears keeps month and day, except that 29 February
                // becomes 28 February when the target year is not a leap year.
                var retirementCounter = cnn.Query<int>(@"SELECT Count(EmployeeCode) from [dbo].[Employees] where BirthDate >= @fromdate and BirthDate <= @todate and Active = 1 ", new
                {
                    //Add 60 years because it's the retirement age, and it needs to notify employee
                    fromdate = search.FromDate.AddYears(-60),
                    todate = search.ToDate.AddYears(-60),
                    empCodes = search.SectionCodes,
                    codes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }).FirstOrDefault();
                #endregion

                // The total sums category counts rather than distinct people. An employee whose
                // contract and ID both expire in the window is counted twice, so each share is a
                // share of notifications.
                var totalEmployees = probationCounter + contractCounter + idCounter + militaryCounter +
                                     healthcardCounter + drivingLicenseCounter + medicalInsuranceCounter + rescueCertificateCounter +
                                     skillTestCertificateCounter + marineCertificateCounter + criminalInvestigationCounter + workPermissionCounter + residenceExpirationCounter + retirementCounter;

                // If every count were zero, each division below would be 0.0 divided by 0, which
                // gives NaN; returning here avoids producing such values.
                if (totalEmployees == 0)
                {
                    return result;
                }

                // Each value is the category's share of totalEmployees. The count is cast to
                // double to avoid integer division, then rounded to two places. For example,
                // counts of 1, 1 and 1 with zeros elsewhere give 0.33 three times, which sums to
                // 0.99, so the rounded values need not add up to exactly 1. FieldCode, colour and
                // resource text are fixed for each row.
                result.Add(new ChartModel { FieldCode = 68, count = probationCounter, value = Math.Round((double)probationCounter / totalEmployees, 2), color = "#348dc9", category = DashboardRes.MsgExpiredProbationPeriod });
                // The rows are added in this fixed order, from code 68 to 81, and categories with
                // a count of 0 are still included with value 0.
                result.Add(new ChartModel { FieldCode = 69, count = contractCounter, value = Math.Round((double)contractCounter / totalEmployees, 2), color = "#fc9200", category = DashboardRes.MsgContractExpiration });
                result.Add(new ChartModel { FieldCode = 70, count = idCounter, value = Math.Round((double)idCounter / totalEmployees, 2), color = "#648740", category = DashboardRes.MsgIdPersonalExpiration });
                result.Add(new ChartModel { FieldCode = 71, count = militaryCounter, value = Math.Round((double)militaryCounter / totalEmployees, 2), color = "#1d6fa6", category = DashboardRes.MsgMilitaryCertificate });
                result.Add(new ChartModel { FieldCode = 72, count = healthcardCounter, value = Math.Round((double)healthcardCounter / totalEmployees, 2), color = "#ABBAC3", category = DashboardRes.MsgHealthCard });
                result.Add(new ChartModel { FieldCode = 73, count = drivingLicenseCounter, value = Math.Round((double)drivingLicenseCounter / totalEmployees, 2), color = "#c43a30", category = DashboardRes.MsgDrivingLicense });
                // From this row on, the formula is the same as above and only the spacing inside
                // Math.Round differs.
                result.Add(new ChartModel { FieldCode = 74, count = medicalInsuranceCounter, value = Math.Round( (double)medicalInsuranceCounter / totalEmployees,2), color = "#8973be", category = DashboardRes.MsgMedicalInsurance });
                result.Add(new ChartModel { FieldCode = 75, count = rescueCertificateCounter, value = Math.Round( (double)rescueCertificateCounter / totalEmployees,2), color = "#aa2a59", category = DashboardRes.MsgRescueCertificate });
                result.Add(new ChartModel { FieldCode = 76, count = skillTestCertificateCounter, value = Math.Round( (double)skillTestCertificateCounter / totalEmployees,2), color = "#696969", category = DashboardRes.MsgSkillTestCertificate });
                result.Add(new ChartModel { FieldCode = 77, count = marineCertificateCounter, value = Math.Round( (double)marineCertificateCounter / totalEmployees,2), color = "#845f0d", category = DashboardRes.MsgMarineCertificate });
                result.Add(new ChartModel { FieldCode = 78, count = criminalInvestigationCounter, value = Math.Round( (double)criminalInvestigationCounter / totalEmployees,2), color = "#fee088", category = DashboardRes.MsgCriminalInvestigation });
                result.Add(new ChartModel { FieldCode = 79, count = workPermissionCounter, value = Math.Round( (double)workPermissionCounter / totalEmployees,2), color = "#B74635", category = DashboardRes.MsgWorkPermissions });
                result.Add(new ChartModel { FieldCode = 80, count = residenceExpirationCounter, value = Math.Round( (double)residenceExpirationCounter / totalEmployees,2), color = "#18b5c5", category = DashboardRes.MsgResidenceExpiration });
                // The retirement row closes the list, so a non-empty result always holds exactly
                // fourteen entries.
                result.Add(new ChartModel { FieldCode = 81, count = retirementCounter, value = Math.Round( (double)retirementCounter / totalEmployees,2), color = "#007132", category = DashboardRes.MsgRetirement });

            }
            // Reached only after all fourteen rows have been added; the zero case has already
            // returned from inside the using block.
            return result;

        }

        /// <summary>
        /// Counts, for each category from GetMissedNotificationsCategories, the employees who have
        /// no row in that category's table, and returns these counts as chart slices with shares of
        /// the grand total. The SQL is assembled as one UNION of per-category SELECTs and sent in a
        /// single round trip. countryCode goes to the base helpers that choose each table, its
        /// alias and the active-employee condition.
        /// </summary>
        public List<ChartModel> GetExpiryNotificationsMissedStatistics(ExpiryNotificationSearch search, string countryCode)
        {
            // Assigned from the single query inside the using block. It is then used after the
            // connection is disposed, because only in-memory values are touched afterwards.
            List<ChartModel> query;
            using (IDbConnection cnn = new SqlConnection(ConnectionString))
            {
                // Accumulates one SELECT per category, with the SELECTs separated by UNION lines.
                StringBuilder sbQuery = new StringBuilder();

                // Category order matters: every entry except the last takes the first branch
                // below, and the last entry takes the second branch.
                List<LookupModel> categories = GetMissedNotificationsCategories();

                for (int i = 0; i < categories.Count; i++)
                {
                    // The first branch ends its SELECT with a UNION line and the second does not,
                    // so the finished text never has a trailing UNION. With a single category,
                    // only the second branch runs.
                    if (i < categories.Count - 1)
                    {
                        // For a non-final category, the SUM counts rows whose position has the
                        // category's Positions column set to 1; rows on other positions stay in
                        // the join but add 0. The category code becomes the FieldCode constant and
                        // its colour a quoted string literal. Both come back as columns that
                        // Dapper maps onto ChartModel by name.
                        sbQuery.AppendLine($@"SELECT {categories[i].LookupCode} FieldCode,SUM(CASE 
                                                                        WHEN pos.{GetExpiryNotificationColumnNameInPositionTable((EmailTemplateCodes)categories[i].LookupCode)}=1 
                                                                         THEN 1
                                                                        ELSE 0
                                                                       END) count, '{categories[i].Color}' color");
                        // The inner join to Positions drops employees whose PositionCode has no
                        // Positions row, so they are never counted for these categories.
                        sbQuery.AppendLine($@"FROM [dbo].[Employees] emp INNER JOIN [dbo].[Positions] pos ON emp.PositionCode=pos.PositionCode ");
                        // The LEFT JOIN to the category's table, under the alias from the base
                        // helper, keeps every employee and leaves the alias columns NULL where the
                        // employee has no row there.
                        sbQuery.AppendLine($@"LEFT JOIN {GetExpiryNotificationTableName((EmailTemplateCodes)categories[i].LookupCode, countryCode)} {GetExpiryNotificationTableAliasName((EmailTemplateCodes)categories[i].LookupCode, countryCode)} ON emp.EmployeeCode={GetExpiryNotificationTableAliasName((EmailTemplateCodes)categories[i].LookupCode, countryCode)}.EmployeeCode");
                        // Keeping only rows where the alias EmployeeCode is NULL leaves employees
                        // with no record in the category table. Each such employee yields exactly
                        // one joined row, so nobody is counted twice. The text from
                        // GetActiveConditionString follows the IS NULL test, so it has to be valid
                        // as a continuation of the WHERE clause.
                        sbQuery.AppendLine($@" WHERE {GetExpiryNotificationTableAliasName((EmailTemplateCodes)categories[i].LookupCode, countryCode)}.EmployeeCode IS NULL {GetActiveConditionString(countryCode, "emp")}");
                        // UNION removes duplicate rows, but rows from different categories differ
                        // in FieldCode, so none of them are merged.
                        sbQuery.AppendLine("UNION");
                    }
                    else
                    {
                        // The final category's SELECT has no Positions join, so it counts every
                        // employee without a record in its table, and its FieldCode is the
                        // constant 79. Because the WHERE clause keeps only rows whose alias
                        // EmployeeCode is NULL, ISNULL turns each of them into 1, and the SUM
                        // equals the number of such employees.
                        sbQuery.AppendLine($@"SELECT {79} FieldCode,SUM(ISNULL({GetExpiryNotificationTableAliasName((EmailTemplateCodes)categories[i].LookupCode, countryCode)}.EmployeeCode,1)) count, '{categories[i].Color}' color");
                        // Same LEFT JOIN as in the other branch, but starting directly from
                        // Employees.
                        sbQuery.AppendLine($@"FROM [dbo].[Employees] emp LEFT JOIN {GetExpiryNotificationTableName((EmailTemplateCodes)categories[i].LookupCode, countryCode)} {GetExpiryNotificationTableAliasName((EmailTemplateCodes)categories[i].LookupCode, countryCode)} ON emp.EmployeeCode={GetExpiryNotificationTableAliasName((EmailTemplateCodes)categories[i].LookupCode, countryCode)}.EmployeeCode ");
                        // Same unmatched-row filter and active condition as above. Nothing is
                        // appended after it, so it ends the statement.
                        sbQuery.AppendLine($@"WHERE {GetExpiryNotificationTableAliasName((EmailTemplateCodes)categories[i].LookupCode, countryCode)}.EmployeeCode IS NULL {GetActiveConditionString(countryCode, "emp")}");
                    }
                }
                // Runs the whole UNION once without parameters, because every value is already
                // written into the SQL text. There is no ORDER BY, so the rows come back in
                // whatever order the server produces them.
                query = cnn.Query<ChartModel>(sbQuery.ToString()).ToList();

            }
            // An empty result is returned as is, which skips the share computation below.
            if (!query.Any())
            {
                return query;
            }
            // The grand total is a double, so the division below is floating-point whatever
            // numeric type count has. For example, counts of 3 and 1 give a totalCount of 4 and
            // values of 0.75 and 0.25.
            double totalCount = query.Sum(p => p.count);
            // Changes the rows in place, filling value and category, which the SQL does not
            // return.
            query.ForEach(p =>
            {
                // Rounded to two decimal places, so three rows with a count of 1 each get 0.33.
                p.value = System.Math.Round(p.count / totalCount, 2);
                // The display name is found by matching the row's FieldCode to a category's
                // LookupCode. GetMissedNotificationsCategories builds a fresh list on every call,
                // here once per row.
                p.category = GetMissedNotificationsCategories().FirstOrDefault(x => x.LookupCode == (int)p.FieldCode).LookupName;
            });


            // Returns the same list instance that the query produced, now with value and category
            // set.
            return query;
        }
        #endregion

        #region Dashboard-General Information Methods

        /// <summary>
        /// Lists each expiring document in the search window as one ExpiryNotificationModel row,
        /// holding employee code, both names, section name, the relevant date as ExpireDate and the
        /// category code. A null ExpiryNotificationCode runs all fourteen category queries and
        /// concatenates their results in code order from 68 to 81. A code from 68 to 81 runs only
        /// that category's query, and any other code returns an empty list. The same employee can
        /// appear in several rows.
        /// </summary>
        public List<ExpiryNotificationModel> GetExpiryNotifications(ExpiryNotificationSearch search)
        {
            // Filled one category at a time and never sorted, so its order follows the blocks
            // below and, within each block, the server's row order.
            var result = new List<ExpiryNotificationModel>();
            using (IDbConnection cnn = new SqlConnection(ConnectionString))
            {
                // langcode is the integer value of the repository's LanguageId, and each query
                // selects sec.Arabic_Name when it equals 1 and sec.Name otherwise. fromdate and
                // todate bound every query except the retirement query, which builds its own
                // parameters.
                var baseParas = new { fromdate = search.FromDate
                    , todate = search.ToDate
                    , empCodes = search.SectionCodes
                    , langcode = (int)this.LanguageId
                    , codes = search.EmployeeCodes
                };

                #region 0. If selected notification is 68 (probation expired)
                // Probation (68) reads directly from Employees. The inner join to Sections drops
                // employees whose SectionCode has no Sections row.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 68)
                {
                    StringBuilder probationStr = new StringBuilder();
                    // ProbationDate is returned under the alias ExpireDate and the code as a
                    // constant column, so every block maps onto the same ExpiryNotificationModel
                    // properties.
                    probationStr.AppendLine("SELECT src.EmployeeCode, src.Name, src.Arabic_Name, src.ProbationDate as ExpireDate, 68 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    probationStr.AppendLine("from [dbo].[Employees] src");
                    probationStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    probationStr.AppendLine("where src.ProbationDate >= @fromdate and src.ProbationDate <= @todate and src.Active = 1");

                    // Materialized with ToList, then appended to the shared result.
                    var query = cnn.Query<ExpiryNotificationModel>(probationStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 1. If selected notification is 69 (Contract Expires Soon)
                // Contract (69) has the same shape as probation, filtered and reported on
                // ContractExpireDate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 69)
                {
                    StringBuilder contractCounterStr = new StringBuilder();
                    contractCounterStr.AppendLine("SELECT src.EmployeeCode, src.Name, src.Arabic_Name, src.ContractExpireDate as ExpireDate, 69 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    contractCounterStr.AppendLine("from [dbo].[Employees] src");
                    contractCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    contractCounterStr.AppendLine("where src.ContractExpireDate >= @fromdate and src.ContractExpireDate <= @todate and src.Active = 1");

                    var query = cnn.Query<ExpiryNotificationModel>(contractCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 2. If selected notification is 70 (Id Expiration Expires Soon)
                // ID (70) has the same shape, using IdExpireDate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 70)
                {
                    StringBuilder idCounterStr = new StringBuilder();
                    idCounterStr.AppendLine("SELECT src.EmployeeCode, src.Name, src.Arabic_Name, src.IdExpireDate as ExpireDate, 70 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    idCounterStr.AppendLine("from [dbo].[Employees] src");
                    idCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    idCounterStr.AppendLine("where src.IdExpireDate >= @fromdate and src.IdExpireDate <= @todate and src.Active = 1 ");

                    var query = cnn.Query<ExpiryNotificationModel>(idCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 3. If selected notification is 71 (Military Certificate Expires Soon)
                // Military (71) reads from MilitaryData, taking the employee names and section
                // through the Employees join and keeping only active employees. Each MilitaryData
                // row in the window gives one output row.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 71)
                {
                    StringBuilder milCounterStr = new StringBuilder();
                    milCounterStr.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.MilitaryExpireDate as ExpireDate, 71 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    milCounterStr.AppendLine("from [dbo].[MilitaryData] src");
                    milCounterStr.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    milCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    milCounterStr.AppendLine("where src.MilitaryExpireDate >= @fromdate and src.MilitaryExpireDate <= @todate and emp.Active = 1");

                    var query = cnn.Query<ExpiryNotificationModel>(milCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 4. If selected notification is 72 (Health card Expires Soon)
                // Health card (72) reports HealthCard.ExpireDate, using the same join chain
                // through Employees to Sections.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 72)
                {
                    StringBuilder healthCounterStr = new StringBuilder();
                    healthCounterStr.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 72 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    healthCounterStr.AppendLine("from [dbo].[HealthCard] src");
                    healthCounterStr.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    healthCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    healthCounterStr.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1");


                    var query = cnn.Query<ExpiryNotificationModel>(healthCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 5. If selected notification is 73 (Driving License Expires Soon)
                // Driving licence (73) reports DrivingLicenceExpireDate from
                // EmployeeDrivingLicence.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 73)
                {
                    StringBuilder drivingLicenseCounterStr = new StringBuilder();
                    drivingLicenseCounterStr.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.DrivingLicenceExpireDate as ExpireDate, 73 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    drivingLicenseCounterStr.AppendLine("from [dbo].[EmployeeDrivingLicence] src");
                    drivingLicenseCounterStr.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    drivingLicenseCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    drivingLicenseCounterStr.AppendLine("where src.DrivingLicenceExpireDate >= @fromdate and src.DrivingLicenceExpireDate <= @todate and emp.Active = 1");

                    var query = cnn.Query<ExpiryNotificationModel>(drivingLicenseCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 6. If selected notification is 74 (Medical Insurance Expires Soon)
                // Medical insurance (74) reads EmployeesExtend, which is joined to Employees on
                // EmployeeExtendCode.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 74)
                {
                    StringBuilder medInsuranceCounterStr = new StringBuilder();
                    medInsuranceCounterStr.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 74 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    medInsuranceCounterStr.AppendLine("from [dbo].[EmployeesExtend] src");
                    medInsuranceCounterStr.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeExtendCode");
                    medInsuranceCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    medInsuranceCounterStr.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1");

                    var query = cnn.Query<ExpiryNotificationModel>(medInsuranceCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 7. If selected notification is 75 (Rescue Certificate Expires Soon)
                // Rescue certificate (75) uses the same join chain on
                // RescueCertificate.ExpireDate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 75)
                {
                    StringBuilder rescuCounterStr = new StringBuilder();
                    rescuCounterStr.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 75 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    rescuCounterStr.AppendLine("from [dbo].[RescueCertificate] src");
                    rescuCounterStr.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    rescuCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    rescuCounterStr.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1");

                    var query = cnn.Query<ExpiryNotificationModel>(rescuCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 8. If selected notification is 76 (Skill Test Certificate Expires Soon)
                // Skill test certificate (76) uses the same join chain on
                // SkillTestCertificate.ExpireDate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 76)
                {
                    StringBuilder skillTestCounterStr = new StringBuilder();
                    skillTestCounterStr.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 76 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    skillTestCounterStr.AppendLine("from [dbo].[SkillTestCertificate] src");
                    skillTestCounterStr.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    skillTestCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    skillTestCounterStr.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1");

                    var query = cnn.Query<ExpiryNotificationModel>(skillTestCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 9. If selected notification is 77 (Marine Certificate Expires Soon)
                // Marine certificate (77) uses the same join chain on
                // MarineCertificate.ExpireDate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 77)
                {
                    StringBuilder marineCounterStr = new StringBuilder();
                    marineCounterStr.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 77 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    marineCounterStr.AppendLine("from [dbo].[MarineCertificate] src");
                    marineCounterStr.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    marineCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    marineCounterStr.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1");

                    var query = cnn.Query<ExpiryNotificationModel>(marineCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 10. If selected notification is 78 (Criminal Investigation Test Expires Soon)
                // Criminal investigation (78) uses the same join chain on
                // EmployeeCriminalInvestigation.ExpireDate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 78)
                {
                    StringBuilder policeCounterStr = new StringBuilder();
                    policeCounterStr.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 78 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    policeCounterStr.AppendLine("from [dbo].[EmployeeCriminalInvestigation] src");
                    policeCounterStr.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    policeCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    policeCounterStr.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1");

                    var query = cnn.Query<ExpiryNotificationModel>(policeCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 11. If selected notification is 79 (Work Permission Expires Soon)
                // Work permission (79) uses the same join chain on WorkPermissions.ExpireDate.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 79)
                {
                    StringBuilder workPermCounterStr = new StringBuilder();
                    workPermCounterStr.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ExpireDate as ExpireDate, 79 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    workPermCounterStr.AppendLine("from [dbo].[WorkPermissions] src");
                    workPermCounterStr.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeCode");
                    workPermCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    workPermCounterStr.AppendLine("where src.ExpireDate >= @fromdate and src.ExpireDate <= @todate and emp.Active = 1");

                    var query = cnn.Query<ExpiryNotificationModel>(workPermCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 12. If selected notification is 80 (Residence Expiration Expires Soon)
                // Residence (80) reads the same EmployeesExtend rows as code 74 but uses
                // ResidenceExpireDate, so one extend row can appear under both codes.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 80)
                {
                    StringBuilder residenceCounterStr = new StringBuilder();
                    residenceCounterStr.AppendLine("SELECT emp.EmployeeCode, emp.Name, emp.Arabic_Name, src.ResidenceExpireDate as ExpireDate, 80 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    residenceCounterStr.AppendLine("from [dbo].[EmployeesExtend] src");
                    residenceCounterStr.AppendLine("Inner Join [dbo].[Employees] emp on emp.EmployeeCode = src.EmployeeExtendCode");
                    residenceCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = emp.SectionCode");
                    residenceCounterStr.AppendLine("where src.ResidenceExpireDate >= @fromdate and src.ResidenceExpireDate <= @todate and emp.Active = 1");

                    var query = cnn.Query<ExpiryNotificationModel>(residenceCounterStr.ToString(), baseParas).ToList();
                    result.AddRange(query);
                }
                #endregion

                #region 13. If selected notification is 81 (Retirement Notification)
                // Retirement (81) matches BirthDate against the search window shifted back 60
                // years.
                if (search.ExpiryNotificationCode == null || search.ExpiryNotificationCode == 81)
                {
                    StringBuilder idCounterStr = new StringBuilder();
                    // ExpireDate is computed in SQL as BirthDate plus 60 years. A birth date found
                    // in the shifted window therefore reports a date that falls back inside the
                    // original search window.
                    idCounterStr.AppendLine("SELECT src.EmployeeCode, src.Name, src.Arabic_Name, DATEADD(year, 60, src.BirthDate) as ExpireDate, 81 as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    idCounterStr.AppendLine("from [dbo].[Employees] src");
                    idCounterStr.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    idCounterStr.AppendLine("where src.BirthDate >= @fromdate and src.BirthDate <= @todate and src.Active = 1");

                    // Needs its own parameter object because fromdate and todate differ from those
                    // in baseParas. langcode is repeated so that the section-name choice still
                    // works.
                    var query = cnn.Query<ExpiryNotificationModel>(idCounterStr.ToString(), new
                    {
                        //Add 60 years because it's the retirement age, and it needs to notify employee
                        fromdate = search.FromDate.AddYears(-60),
                        todate = search.ToDate.AddYears(-60),
                        empCodes = search.SectionCodes,
                        langcode = (int)this.LanguageId,
                        codes = search.EmployeeCodes
                    }).ToList();
                    // This is the last block, so afterwards result holds every selected category.
                    result.AddRange(query);
                }
                #endregion

            }
            // Returned after the connection is disposed; the rows are plain in-memory objects.
            return result;
        }

        /// <summary>
        /// Lists employees who have no row in the table of the single category given by
        /// search.ExpiryNotificationCode. A null code returns an empty list. The SELECT returns no
        /// ExpireDate column, so that property keeps its default value.
        /// </summary>
        public List<ExpiryNotificationModel> GetMissedNotifications(ExpiryNotificationSearch search, string countryCode)
        {
            var result = new List<ExpiryNotificationModel>();

            using (IDbConnection cnn = new SqlConnection(ConnectionString))
            {
                // langcode drives the section-name choice in the same way as in
                // GetExpiryNotifications.
                var baseParas = new { empCodes = search.SectionCodes
                    , langcode = (int)this.LanguageId
                    , codes = search.EmployeeCodes
                };

                // Any non-null code other than 79 takes this path. The employee's position must
                // also have the category's Positions column set to 1. The code is cast to
                // EmailTemplateCodes for the helpers whatever its value.
                if (search.ExpiryNotificationCode != null && search.ExpiryNotificationCode != 79)
                {

                    // The alias is used by both the JOIN and the IS NULL test below, so it is
                    // computed once and reused.
                    string aliasName = GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, "EG");
                    string tableName = GetExpiryNotificationTableName((EmailTemplateCodes)search.ExpiryNotificationCode, "EG");
                    // The name of the Positions column that the WHERE clause compares with 1.
                    string positionColumn = GetExpiryNotificationColumnNameInPositionTable((EmailTemplateCodes)search.ExpiryNotificationCode);

                    StringBuilder missedNotifications = new StringBuilder();
                    // The category code is interpolated as a number and returned as a constant
                    // ExpiryNotificationCode column, while @langcode stays a parameter.
                    missedNotifications.AppendLine($@"SELECT src.EmployeeCode, src.Name, src.Arabic_Name, {search.ExpiryNotificationCode} as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    missedNotifications.AppendLine($@"from [dbo].[Employees] src");
                    missedNotifications.AppendLine($@"Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    // The inner join to Positions drops employees without a matching position, so
                    // they never appear on this path.
                    missedNotifications.AppendLine($@"INNER JOIN [dbo].[Positions] pos ON src.PositionCode=pos.PositionCode");
                    // The LEFT JOIN keeps every employee and leaves the alias columns NULL when
                    // the employee has no row in the category table.
                    missedNotifications.AppendLine($@"LEFT JOIN {tableName} {aliasName} ON src.EmployeeCode={aliasName}.EmployeeCode");
                    // These conditions sit in a WHERE clause after the LEFT JOIN, so they limit
                    // which employees come back. The text from GetActiveConditionString follows
                    // to restrict the rows further.
                    missedNotifications.AppendLine($@" WHERE pos.{positionColumn}=1 AND {aliasName}.EmployeeCode IS NULL ");
                    // Appended on its own line after the WHERE text, so it must continue that
                    // WHERE clause.
                    missedNotifications.AppendLine($@"{GetActiveConditionString(countryCode, "src")}");


                    // Runs with baseParas, and @langcode is the only parameter the text
                    // references.
                    var query2 = cnn.Query<ExpiryNotificationModel>(missedNotifications.ToString(), baseParas).ToList();
                    result.AddRange(query2);
                }

                // Code 79 skips the Positions join and the flag test. It lists every employee who
                // has no row in the category table and passes the active condition, and the
                // helpers receive countryCode.
                if (search.ExpiryNotificationCode != null && search.ExpiryNotificationCode == 79)
                {

                    string aliasName = GetExpiryNotificationTableAliasName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode);
                    string tableName = GetExpiryNotificationTableName((EmailTemplateCodes)search.ExpiryNotificationCode, countryCode);

                    StringBuilder missedNotifications = new StringBuilder();
                    // Same column layout as the other branch, so both paths map onto
                    // ExpiryNotificationModel in the same way.
                    missedNotifications.AppendLine($@"SELECT src.EmployeeCode, src.Name, src.Arabic_Name, {search.ExpiryNotificationCode} as ExpiryNotificationCode, case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName");
                    missedNotifications.AppendLine($@"from [dbo].[Employees] src");
                    missedNotifications.AppendLine($@"Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                    // Employees without a row in the category table keep NULL alias columns, and
                    // the next condition selects exactly those employees.
                    missedNotifications.AppendLine($@"LEFT JOIN {tableName} {aliasName} ON src.EmployeeCode={aliasName}.EmployeeCode");
                    missedNotifications.AppendLine($@" WHERE {aliasName}.EmployeeCode IS NULL ");
                    // Ends the statement with the active-employee condition for the given country.
                    missedNotifications.AppendLine($@"{GetActiveConditionString(countryCode, "src")}");

                    // Adds the rows to result. Only one of the two branches can run for a given
                    // code.
                    var query2 = cnn.Query<ExpiryNotificationModel>(missedNotifications.ToString(), baseParas).ToList();
                    result.AddRange(query2);
                }
            }


            // Empty when the code is null, since neither branch runs in that case.
            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Defines the six categories charted by GetExpiryNotificationsMissedStatistics, each with
        /// its EmailTemplateCodes value, resource label and colour. The order matters, because the
        /// statistics loop builds the last entry's SELECT differently. A new list is built on every
        /// call, so no instance is shared between callers.
        /// </summary>
        private static List<LookupModel> GetMissedNotificationsCategories()
        {
            return new List<LookupModel>
            {
                new LookupModel{LookupCode=(int)(EmailTemplateCodes.HealthCard),LookupName= DashboardRes.MsgHealthCard,Color =  "#abbac3"},
                new LookupModel{LookupCode=(int)(EmailTemplateCodes.DrivingLicense),LookupName= DashboardRes.MsgDrivingLicense,Color =  "#c43a30"},
                new LookupModel{LookupCode=(int)(EmailTemplateCodes.RescueCertificate),LookupName= DashboardRes.MsgRescueCertificate,Color =  "#aa2a59"},
                new LookupModel{LookupCode=(int)(EmailTemplateCodes.SkillTestCertificate),LookupName= DashboardRes.MsgSkillTestCertificate,Color =  "#696969"},
                new LookupModel{LookupCode=(int)(EmailTemplateCodes.MarineCertificate),LookupName= DashboardRes.MsgMarineCertificate,Color =  "#845f0d"},
                new LookupModel{LookupCode=(int)(EmailTemplateCodes.WorkPermission),LookupName= DashboardRes.MsgWorkPermissions,Color =  "#b74635"}
            };
        }
        #endregion
    }
}
