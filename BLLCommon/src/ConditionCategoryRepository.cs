using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.WorkFlow.ApiDto;

namespace BLL.Common
{
    /// <summary>
    /// The categories of the position conditions (table ConditionCategory); a category that
    /// conditions belong to is not deleted (OperationResult -1).
    /// </summary>
    public class ConditionCategoryRepository : BaseRepository
    {
        private const string Columns = "[ConditioncategoryCode], [Name], [Arabic_Name]";

        public ConditionCategoryRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        public List<ConditionCategoryModel> GetConditionsCategorys()
        {
            return DapperDataLayer.Query<ConditionCategoryModel>(ConnectionString, $"SELECT {Columns} FROM [dbo].[ConditionCategory] ORDER BY [ConditioncategoryCode]").ToList();
        }

        /// <summary>
        /// A page of the categories; a quick search matches the code or either name.
        /// </summary>
        public PagingResult<ConditionCategoryModel> GetAll(QuickSearchModel search, PagingRequest pagingRequest)
        {
            var categories = GetConditionsCategorys().AsQueryable();
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                categories = categories.Where(p => p.ConditioncategoryCode.ToString().Contains(search.SrchQuickSearch) || (p.Name ?? "").Contains(search.SrchQuickSearch) || (p.Arabic_Name ?? "").Contains(search.SrchQuickSearch));
            }
            return categories.ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// The category with this code, or null.
        /// </summary>
        public ConditionCategoryModel GetById(int conditionCategoryCode)
        {
            return DapperDataLayer.Query<ConditionCategoryModel>(ConnectionString, $"SELECT {Columns} FROM [dbo].[ConditionCategory] WHERE [ConditioncategoryCode] = @Code",
                new Dictionary<string, object> { { "Code", conditionCategoryCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The categories with these codes.
        /// </summary>
        public List<ConditionCategoryModel> GetByConditionCategoryIdz(List<int> conditionCategoryCodes)
        {
            if (conditionCategoryCodes == null || conditionCategoryCodes.Count == 0)
                return new List<ConditionCategoryModel>();
            return DapperDataLayer.Query<ConditionCategoryModel>(ConnectionString, $"SELECT {Columns} FROM [dbo].[ConditionCategory] WHERE [ConditioncategoryCode] IN @Codes ORDER BY [ConditioncategoryCode]",
                new Dictionary<string, object> { { "Codes", conditionCategoryCodes } }).ToList();
        }

        /// <summary>
        /// Adds the category and returns its new code; OperationResult is the rows written.
        /// </summary>
        public int Add(ConditionCategoryModel model)
        {
            int code = DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "INSERT INTO [dbo].[ConditionCategory] ([Name], [Arabic_Name]) VALUES (@Name, @Arabic_Name); SELECT CAST(SCOPE_IDENTITY() AS int)",
                new Dictionary<string, object> { { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name } });
            OperationResult = code > 0 ? 1 : 0;
            return code;
        }

        /// <summary>
        /// Changes the category's names; OperationResult is the rows written.
        /// </summary>
        public void Edit(ConditionCategoryModel model)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[ConditionCategory] SET [Name] = @Name, [Arabic_Name] = @Arabic_Name WHERE [ConditioncategoryCode] = @Code",
                new Dictionary<string, object> { { "Name", model.Name }, { "Arabic_Name", model.Arabic_Name }, { "Code", model.ConditioncategoryCode } });
        }

        /// <summary>
        /// Deletes the category; one that conditions belong to is kept (OperationResult -1), else
        /// OperationResult is the rows deleted.
        /// </summary>
        public void Delete(int conditionCategoryCode)
        {
            var parameters = new Dictionary<string, object> { { "Code", conditionCategoryCode } };
            if (DapperDataLayer.ExecuteScalar<int>(ConnectionString, "SELECT COUNT(1) FROM [dbo].[Condition] WHERE [ConditionCategoryCode] = @Code", parameters) > 0)
            {
                OperationResult = -1;
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[ConditionCategory] WHERE [ConditioncategoryCode] = @Code", parameters);
        }

        /// <summary>
        /// Every condition category, unpaged.
        /// </summary>
        public List<ConditionCategoryModel> GetAll()
        {
            return GetConditionsCategorys();
        }
    }
}
