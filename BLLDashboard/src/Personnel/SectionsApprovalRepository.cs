/*
 * Reads section close records for one year and period from SectionsClose and returns, for each
 * section in a comma-separated list, a localized display name together with its Close, Overtime
 * and Temporary columns. Rows are mapped to SectionsApprovalModel with Dapper, and the search
 * parameter uses that same model type.
 */
using BLL.Base;
using Dapper;
using Models.Base;
using Models.Dashboard.Personnel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BLL.Dashboard.Personnel
{
    public class SectionsApprovalRepository : BaseRepository
    {
        #region Constructors

        public SectionsApprovalRepository(string connectionString, Languages languageId) : base(connectionString, languageId) { }

        #endregion

        #region Methods

        /// <summary>
        /// The search model's PYear, Period and SectionCode select the rows; SectionCode is passed
        /// on as the comma-separated list that dbo.f_split breaks apart.
        /// </summary>
        public List<SectionsApprovalModel> GetSectionsApproval(SectionsApprovalModel search)
        {
            var result = new List<SectionsApprovalModel>();
            using (IDbConnection conn = new SqlConnection(CommonFunctions.GetConnectionStringByConfig()))
            {
                var sQuery = new StringBuilder();
                sQuery.AppendLine("SELECT");
                // The display name puts the code before the localized name, so code 10 named
                // Finance becomes "10 - Finance"; Arabic names are used when the language id is 1.
                sQuery.AppendLine("src.SectionCode + ' - ' + case when @langcode = 1 then sec.Arabic_Name else sec.Name end as SectionName,");
                sQuery.AppendLine("src.[Close], src.Overtime, src.Temporary");
                sQuery.AppendLine("from [dbo].[SectionsClose] src");
                sQuery.AppendLine("Inner Join dbo.Sections sec on sec.SectionCode = src.SectionCode");
                sQuery.AppendLine("where src.PYear = @year and src.Period = @period  and(src.SectionCode IN(SELECT val FROM dbo.f_split(@sectioncodes, ','))) ");

                var sections = conn.Query<SectionsApprovalModel>(sQuery.ToString(), new
                {
                    langcode = (int)LanguageId,
                    year = search.PYear,
                    period = search.Period,
                    sectioncodes = search.SectionCode
                }).ToList();
                // The rows are copied into the result list, which stays empty when nothing
                // matches.
                result.AddRange(sections);
            }

            return result;
        }

        #endregion
    }
}
