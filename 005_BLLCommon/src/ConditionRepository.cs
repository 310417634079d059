using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The conditions a position may ask for (table Condition), each of a condition category; a
    /// condition that positions ask for is not deleted (OperationResult -1).
    /// </summary>
    public class ConditionRepository : BaseRepository
    {
        private const string Columns = "[ConditionCode], [ConditionCategoryCode], [Name], [Arabic_Name]";

        public ConditionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        public List<ConditionModel> GetConditions()
        {
            return DapperDataLayer.Query<ConditionModel>(ConnectionString, $"SELECT {Columns} FROM [dbo].[Condition] ORDER BY [ConditionCode]").ToList();
        }

        /// <summary>
        /// A page of the conditions; a quick search matches the code or either name.
        /// </summary>
        public PagingResult<ConditionModel> GetConditionQuickSearch(CommonQuickSearchModel search, PagingRequest pagingRequest)
        {
            var conditions = GetConditions().AsQueryable();
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                conditions = conditions.Where(p => p.ConditionCode.ToString().Contains(search.SrchQuickSearch) || (p.Name ?? "").Contains(search.SrchQuickSearch) || (p.Arabic_Name ?? "").Contains(search.SrchQuickSearch));
            }
            return conditions.ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// The condition with this code, or null.
        /// </summary>
        public ConditionModel GetById(int conditionCode)
        {
            return DapperDataLayer.Query<ConditionModel>(ConnectionString, $"SELECT {Columns} FROM [dbo].[Condition] WHERE [ConditionCode] = @ConditionCode",
                new Dictionary<string, object> { { "ConditionCode", conditionCode } }).FirstOrDefault();
        }

        /// <summary>
        /// Adds the condition and returns its new code; OperationResult is the rows written.
        /// </summary>
        public int Add(ConditionModel model)
        {
            int conditionCode = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[Condition] ([ConditionCategoryCode], [Name], [Arabic_Name]) VALUES (@ConditionCategoryCode, @Name, @Arabic_Name); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new Dictionary<string, object> { { "ConditionCategoryCode", model.ConditionCategoryCode ?? 0 }, { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name } });
            OperationResult = conditionCode > 0 ? 1 : 0;
            return conditionCode;
        }

        /// <summary>
        /// Changes the condition's category and names; OperationResult is the rows written.
        /// </summary>
        public void Edit(ConditionModel model)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[Condition] SET [ConditionCategoryCode] = @ConditionCategoryCode, [Name] = @Name, [Arabic_Name] = @Arabic_Name WHERE [ConditionCode] = @ConditionCode",
                new Dictionary<string, object>
                {
                    { "ConditionCategoryCode", model.ConditionCategoryCode ?? 0 }, { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name },
                    { "ConditionCode", model.ConditionCode }
                });
        }

        /// <summary>
        /// Deletes the condition; one that positions ask for is kept (OperationResult -1), else
        /// OperationResult is the rows deleted.
        /// </summary>
        public void Delete(int conditionCode)
        {
            var parameters = new Dictionary<string, object> { { "ConditionCode", conditionCode } };
            if (DapperDataLayer.ExecuteScalar<int>(ConnectionString, "SELECT COUNT(1) FROM [dbo].[PositionCondition] WHERE [ConditionCode] = @ConditionCode", parameters) > 0)
            {
                OperationResult = -1;
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[Condition] WHERE [ConditionCode] = @ConditionCode", parameters);
        }
    }
}
