/*
 * Reads and writes the report groups in the ReportsGroup table through DapperDataLayer, each call
 * running its own statement on ConnectionString. GetAll and GetById share the Columns list, while
 * GetReportsGroup returns look-up pairs carrying both names and orders them by the name column
 * DisplayName picks for the user's language. Add, Edit and Delete leave their outcome in
 * OperationResult, inherited from BaseRepository.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The groups the reports are listed under (ReportsGroup).
    /// </summary>
    public class ReportsGroupRepository : BaseRepository
    {
        private const string Columns = "[ReportGroupCode], [Name], [Arabic_Name]";

        public ReportsGroupRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Appended to ORDER BY as text, because a column name cannot be passed as a parameter;
        /// with Arabic it yields ORDER BY [Arabic_Name].
        /// </summary>
        private string DisplayName => LanguageId == Languages.Arabic ? "[Arabic_Name]" : "[Name]";

        public List<ReportsGroupModel> GetAll()
        {
            return DapperDataLayer.Query<ReportsGroupModel>(ConnectionString,
                "SELECT " + Columns + " FROM [dbo].[ReportsGroup] ORDER BY [ReportGroupCode]").ToList();
        }

        /// <summary>
        /// The groups as a look-up list (code and names) by their name in the site's language.
        /// </summary>
        public List<LookupModel> GetReportsGroup()
        {
            // Both names are always returned; only the sort order follows the language.
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                "SELECT [ReportGroupCode] AS [LookupCode], [Name] AS [LookupName], [Arabic_Name] AS [LookupNameAr] FROM [dbo].[ReportsGroup] ORDER BY " + DisplayName).ToList();
        }

        public ReportsGroupModel GetById(int reportGroupCode)
        {
            // Null when no row has this code.
            return DapperDataLayer.Query<ReportsGroupModel>(ConnectionString,
                    "SELECT " + Columns + " FROM [dbo].[ReportsGroup] WHERE [ReportGroupCode] = @ReportGroupCode",
                    new Dictionary<string, object> { { "ReportGroupCode", reportGroupCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// Adds the group and returns its code; OperationResult is 1 when it was added.
        /// </summary>
        public int Add(ReportsGroupModel model)
        {
            // Insert and SCOPE_IDENTITY share one batch, so the returned code is this insert's
            // identity.
            int code = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[ReportsGroup] ([Name], [Arabic_Name]) VALUES (@Name, @Arabic_Name); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new Dictionary<string, object> { { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name } });
            // A code above zero counts as added: 7 gives 1, 0 gives 0.
            OperationResult = code > 0 ? 1 : 0;
            return code;
        }

        public void Edit(ReportsGroupModel model)
        {
            // Both names are overwritten, so a null name in the model clears the stored one.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[ReportsGroup] SET [Name] = @Name, [Arabic_Name] = @Arabic_Name WHERE [ReportGroupCode] = @ReportGroupCode",
                new Dictionary<string, object> { { "ReportGroupCode", model.ReportGroupCode }, { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name } });
        }

        public void Delete(int reportGroupCode)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[ReportsGroup] WHERE [ReportGroupCode] = @ReportGroupCode",
                new Dictionary<string, object> { { "ReportGroupCode", reportGroupCode } });
        }
    }
}
