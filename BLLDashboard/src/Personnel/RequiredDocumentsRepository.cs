/*
 * Builds dashboard data about required employee documents with Dapper queries against SQL Server.
 * GetRequiredDocumentsTypes groups the matching documents by type and turns each group into a
 * chart slice with a count, a share of the total and a random colour.
 * GetRequiredDocumentsEmployees lists the employees behind one document type. Both queries pick
 * Arabic or non-Arabic names from the repository's LanguageId and keep only active employees whose
 * documents have DocumentState 2 or 3.
 */
using BLL.Base;
using Dapper;
using Models.Base;
using Models.Dashboard;
using Models.Dashboard.Personnel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Personnel
{
    public class RequiredDocumentsRepository : BaseRepository
    {
        #region Constructors

        public RequiredDocumentsRepository(string connectionString, Languages languageId) : base(connectionString, languageId) { }

        #endregion

        #region Methods

        /// <summary>
        /// Returns one ChartModel per document type that has matching documents; an empty list when
        /// none match.
        /// </summary>
        public List<ChartModel> GetRequiredDocumentsTypes(DashboardModelSearch search)
        {
            var result = new List<ChartModel>();

            // This connection string comes from CommonFunctions.GetConnectionStringByConfig, not
            // from the ConnectionString given to the constructor.
            using (IDbConnection conn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                var sQuery = new StringBuilder();
                // The category joins the localized type name, an ampersand and the type code, so a
                // type named X with code 4 yields "X&4" and keeps the code with the label.
                sQuery.AppendLine("Select count(src.EmployeeCode) as Count  ,case when @langCode = 1 then DocType.Arabic_Name else DocType.Name end + '&'+ CAST( src.RequiredDocumentTypeCode as nvarchar(50)) as category ");
                sQuery.AppendLine("from RequiredDocuments as Src ");
                sQuery.AppendLine("Inner Join RequiredDocumentsTypes as DocType on Src.RequiredDocumentTypeCode = DocType.RequiredDocumentTypeCode");
                sQuery.AppendLine("Inner Join Employees as emp on Src.EmployeeCode = emp.EmployeeCode");
                sQuery.AppendLine("where DocumentState in (2,3) ");
                // Both filters take comma-separated lists split by dbo.f_split, and an employee
                // must appear in both the section list and the employee list to be counted.
                sQuery.AppendLine(" and (emp.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ',')))");
                sQuery.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodes, ',')))");
                sQuery.AppendLine(" and emp.Active = 1");
                sQuery.AppendLine("group by src.RequiredDocumentTypeCode, DocType.Arabic_Name, DocType.Name");

                var employees = conn.Query<ChartModel>(sQuery.ToString(), new { langCode = (int)LanguageId, sectioncodes = search.SectionCodes, empCodes = search.EmployeeCodes }).ToList();
                // When the query returns no rows this sum is zero, but the loop below then never
                // runs, so no division by it takes place.
                var sum = employees.Sum(p => p.count);
                Random random = new Random();

                foreach (var item in employees)
                {
                    // Each slice's value is its count over the total, rounded to two decimals;
                    // counts of 3 and 1 give a total of 4 and values of 0.75 and 0.25.
                    item.value = Math.Round(item.count / sum, 2);
                    // A new Random on each call gives a 24-bit number printed as six padded hex
                    // digits, so 255 becomes "#0000FF"; colours differ between calls.
                    item.color = string.Format("#{0:X6}", random.Next(0x1000000));

                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns one row per matching document of the requested type, with the employee's names
        /// and a localized section name and type name.
        /// </summary>
        public List<EmployeeDashboardModel> GetRequiredDocumentsEmployees(DashboardModelSearch search)
        {
            using (IDbConnection conn = new SqlConnection(ConnectionString))
            {
                var sQuery = new StringBuilder();
                sQuery.AppendLine("Select src.EmployeeCode,emp.Arabic_Name,emp.Name,case when @langCode = 1 then Sec.Arabic_Name else Sec.Name end  as SectionName ,case when @langCode = 1 then DocTypes.Arabic_Name else DocTypes.Name end  as RequiredDocumentType ");
                sQuery.AppendLine("from RequiredDocuments as Src");
                sQuery.AppendLine("Inner Join RequiredDocumentsTypes as DocTypes on DocTypes.RequiredDocumentTypeCode = Src.RequiredDocumentTypeCode");
                sQuery.AppendLine("Inner Join Employees as emp on Src.EmployeeCode = emp.EmployeeCode");
                sQuery.AppendLine("Inner Join Sections as sec on sec.SectionCode = emp.SectionCode");
                sQuery.AppendLine("where DocumentState in (2,3) and Src.RequiredDocumentTypeCode=@requiredDocumentTypeCode ");
                sQuery.AppendLine("  and emp.Active = 1");
                // Only the full-option employee list filters this query, along with the requested
                // document type code.
                sQuery.AppendLine(" and (emp.EmployeeCode IN(SELECT val FROM dbo.f_split(@empCodesFullOption, ',')))");

                return conn.Query<EmployeeDashboardModel>(sQuery.ToString(), new
                {
                    langCode = (int)LanguageId,
                    requiredDocumentTypeCode = search.RequiredDocumentTypeCode,
                    sectioncodes = search.SectionCodes,
                    empCodes = search.EmployeeCodes,
                    empCodesFullOption = search.EmployeeCodesFullOption
                }).ToList();
            }
        }

        #endregion
    }
}
