using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;

namespace BLL.Personal
{
    /// <summary>
    /// The manpower budget of the sections (table Budget): the budgeted and the actual head count.
    /// </summary>
    public class BudgetRepository : BaseRepository
    {
        public BudgetRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The budgeted head count of the section, or null when it has no budget.
        /// </summary>
        public int? GetBudgetBySection(string sectionCode)
        {
            return DapperDataLayer.Query<int?>(ConnectionString,
                "SELECT [Budget] FROM [dbo].[Budget] WHERE [SectionCode] = @SectionCode",
                new Dictionary<string, object> { { "SectionCode", sectionCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The actual head count of the section, or null when it has no budget.
        /// </summary>
        public int? GetActualBySection(string sectionCode)
        {
            return DapperDataLayer.Query<int?>(ConnectionString,
                "SELECT [Actual] FROM [dbo].[Budget] WHERE [SectionCode] = @SectionCode",
                new Dictionary<string, object> { { "SectionCode", sectionCode } }).FirstOrDefault();
        }
    }
}
