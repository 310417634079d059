/*
 * Reads and writes the report filters in the Parameter table through DapperDataLayer, each call
 * running its own statement on ConnectionString. The two reads share the Columns list, and Add and
 * Edit build their arguments with Parameters. Each write leaves its outcome in OperationResult,
 * inherited from BaseRepository, for the caller to read after the call. Delete first counts the
 * filter's rows in ParameterReport and stops before deleting when any exist.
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
    /// The filters the reports can ask for (Parameter).
    /// </summary>
    public class ReportSettingFilterRepository : BaseRepository
    {
        /// <summary>
        /// Shared by GetAll and GetById so both fill ParameterModel from the same five columns.
        /// </summary>
        private const string Columns = "[ParameterCode], [Name], [Arabic_Name], [CategoryType], [LookupTable]";

        public ReportSettingFilterRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        public List<ParameterModel> GetAll()
        {
            return DapperDataLayer.Query<ParameterModel>(ConnectionString,
                "SELECT " + Columns + " FROM [dbo].[Parameter] ORDER BY [ParameterCode]").ToList();
        }

        /// <summary>
        /// Null when no row has this code, since FirstOrDefault is taken over an empty result.
        /// </summary>
        public ParameterModel GetById(int parameterCode)
        {
            return DapperDataLayer.Query<ParameterModel>(ConnectionString,
                    "SELECT " + Columns + " FROM [dbo].[Parameter] WHERE [ParameterCode] = @ParameterCode",
                    new Dictionary<string, object> { { "ParameterCode", parameterCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// Adds the filter and returns its code; OperationResult is 1 when it was added.
        /// </summary>
        public int Add(ParameterModel model)
        {
            // The insert and SCOPE_IDENTITY run in one batch, so the code read back is the
            // identity created by this insert.
            int code = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[Parameter] ([Name], [Arabic_Name], [CategoryType], [LookupTable]) " +
                "VALUES (@Name, @Arabic_Name, @CategoryType, @LookupTable); SELECT CAST(SCOPE_IDENTITY() AS int)",
                Parameters(model));
            // A returned code of 12 gives OperationResult 1; a code of 0 gives 0.
            OperationResult = code > 0 ? 1 : 0;
            return code;
        }

        public void Edit(ParameterModel model)
        {
            // All four columns are overwritten, so a null Arabic_Name or LookupTable in the model
            // clears the stored value.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[Parameter] SET [Name] = @Name, [Arabic_Name] = @Arabic_Name, [CategoryType] = @CategoryType, [LookupTable] = @LookupTable " +
                "WHERE [ParameterCode] = @ParameterCode",
                Parameters(model));
        }

        /// <summary>
        /// Deletes the filter; OperationResult is -1, and nothing is deleted, while a report asks for it.
        /// </summary>
        public void Delete(int parameterCode)
        {
            var parameters = new Dictionary<string, object> { { "ParameterCode", parameterCode } };
            // The count runs before the delete, so a filter still listed in ParameterReport keeps
            // its row.
            if (DapperDataLayer.ExecuteScalar<int>(ConnectionString, "SELECT COUNT(1) FROM [dbo].[ParameterReport] WHERE [ParameterCode] = @ParameterCode", parameters) > 0)
            {
                // -1 marks the in-use case apart from the result of the delete.
                OperationResult = -1;
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[Parameter] WHERE [ParameterCode] = @ParameterCode", parameters);
        }

        /// <summary>
        /// One dictionary serves Add and Edit; its keys match the @ names in both statements.
        /// </summary>
        private static Dictionary<string, object> Parameters(ParameterModel model)
        {
            return new Dictionary<string, object>
            {
                { "ParameterCode", model.ParameterCode },
                { "Name", model.Name },
                { "Arabic_Name", model.Arabic_Name },
                { "CategoryType", model.CategoryType },
                { "LookupTable", model.LookupTable }
            };
        }
    }
}
