/*
 * Reads ChartOfAccount rows through one shared column list, filtered by account code, by parent
 * account (IntMyFather) or by tree level. Each read returns a list. Reading a level and then the
 * children of an account lets a caller walk the tree one layer at a time.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.ERP.Common;

namespace BLL.Common
{
    /// <summary>
    /// The inventory's chart of accounts (table ChartOfAccount), read as a tree: an account, the
    /// accounts under a parent, the accounts of a level.
    /// </summary>
    public class ChartOfAccountRepository : BaseRepository
    {
        private const string Select = "SELECT [IntAccountCode], [IntMyFather], [Level], [Name], [Arabic_Name] FROM [dbo].[ChartOfAccount]";

        public ChartOfAccountRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// This returns a list, not a single model. When no row has the code, the list is empty.
        /// </summary>
        public List<ChartOfAccountModel> GetChartOfAccountByCode(int accountCode)
        {
            return DapperDataLayer.Query<ChartOfAccountModel>(ConnectionString, Select + " WHERE [IntAccountCode] = @IntAccountCode",
                new Dictionary<string, object> { { "IntAccountCode", accountCode } }).ToList();
        }

        public List<ChartOfAccountModel> GetChartOfAccountByParent(int parentCode)
        {
            // These are only the direct children of the parent account, sorted by account code.
            return DapperDataLayer.Query<ChartOfAccountModel>(ConnectionString, Select + " WHERE [IntMyFather] = @IntMyFather ORDER BY [IntAccountCode]",
                new Dictionary<string, object> { { "IntMyFather", parentCode } }).ToList();
        }

        /// <summary>
        /// Every account stored at this tree level, sorted by account code.
        /// </summary>
        public List<ChartOfAccountModel> GetChartOfAccount(short level)
        {
            return DapperDataLayer.Query<ChartOfAccountModel>(ConnectionString, Select + " WHERE [Level] = @Level ORDER BY [IntAccountCode]",
                new Dictionary<string, object> { { "Level", level } }).ToList();
        }
    }
}
