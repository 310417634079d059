using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.BasicData;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The conditions a position may ask for (table Condition), each of a condition category; a
    /// condition that positions ask for is not deleted (OperationResult -1). The conditions a
    /// position asks for are its rows of PositionCondition.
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

        /// <summary>
        /// The conditions the position asks for, with their categories and names.
        /// </summary>
        public List<PositionConditionModel> GetPositionConditionToJob(string positionCode)
        {
            string nameColumn = LanguageId == Languages.English ? "c.[Name]" : "c.[Arabic_Name]";
            return DapperDataLayer.Query<PositionConditionModel>(ConnectionString,
                $"SELECT pc.[PositionCode], pc.[ConditionCode], c.[ConditionCategoryCode], {nameColumn} AS [ConditionName], pc.[IsMandatory] " +
                "FROM [dbo].[PositionCondition] pc INNER JOIN [dbo].[Condition] c ON c.[ConditionCode] = pc.[ConditionCode] " +
                "WHERE pc.[PositionCode] = @PositionCode ORDER BY c.[ConditionCategoryCode], pc.[ConditionCode]",
                new Dictionary<string, object> { { "PositionCode", positionCode } }).ToList();
        }

        /// <summary>
        /// The codes of the categories of the conditions the position asks for.
        /// </summary>
        public List<int> GetConditionCategoryForPosition(string positionCode)
        {
            return DapperDataLayer.Query<int>(ConnectionString,
                "SELECT DISTINCT c.[ConditionCategoryCode] FROM [dbo].[PositionCondition] pc INNER JOIN [dbo].[Condition] c ON c.[ConditionCode] = pc.[ConditionCode] " +
                "WHERE pc.[PositionCode] = @PositionCode ORDER BY c.[ConditionCategoryCode]",
                new Dictionary<string, object> { { "PositionCode", positionCode } }).ToList();
        }

        /// <summary>
        /// Makes the conditions of each position in the list the ones listed: a condition no longer
        /// listed is deleted with the request rows that refer to it, a listed one is added or gets
        /// its IsMandatory. OperationResult is the rows written (OperationResultType.NoChanges for
        /// none); returns true when request rows of a deleted condition were deleted too.
        /// </summary>
        public bool SavePositionCondition(List<PositionConditionModel> lstPositionCondition)
        {
            int rows = 0, relatedRows = 0;
            foreach (var position in (lstPositionCondition ?? new List<PositionConditionModel>()).Where(p => p.ConditionCode.HasValue).GroupBy(p => p.PositionCode))
            {
                var conditionCodes = position.Select(p => p.ConditionCode.Value).Distinct().ToList();
                var removed = DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT [PositionConditionCode] FROM [dbo].[PositionCondition] WHERE [PositionCode] = @PositionCode AND [ConditionCode] NOT IN @ConditionCodes",
                    new Dictionary<string, object> { { "PositionCode", position.Key }, { "ConditionCodes", conditionCodes } }).ToList();
                if (removed.Count > 0)
                {
                    var removedParameters = new Dictionary<string, object> { { "PositionConditionCodes", removed } };
                    relatedRows += DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[WF_MasterRequestsCondition] WHERE [PositionConditionCode] IN @PositionConditionCodes", removedParameters);
                    relatedRows += DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[WF_NewHireRequestCondition] WHERE [PositionConditionCode] IN @PositionConditionCodes", removedParameters);
                    rows += DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[PositionCondition] WHERE [PositionConditionCode] IN @PositionConditionCodes", removedParameters);
                }

                foreach (var condition in position.GroupBy(p => p.ConditionCode.Value).Select(p => p.First()))
                {
                    var parameters = new Dictionary<string, object> { { "PositionCode", position.Key }, { "ConditionCode", condition.ConditionCode.Value }, { "IsMandatory", condition.IsMandatory } };
                    int updated = DapperDataLayer.Execute(ConnectionString,
                        "UPDATE [dbo].[PositionCondition] SET [IsMandatory] = @IsMandatory WHERE [PositionCode] = @PositionCode AND [ConditionCode] = @ConditionCode", parameters);
                    rows += updated > 0 ? updated : DapperDataLayer.Execute(ConnectionString,
                        "INSERT INTO [dbo].[PositionCondition] ([PositionCode], [ConditionCode], [IsMandatory]) VALUES (@PositionCode, @ConditionCode, @IsMandatory)", parameters);
                }
            }
            OperationResult = rows + relatedRows;
            return relatedRows > 0;
        }
    }
}
