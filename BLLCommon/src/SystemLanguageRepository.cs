using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The languages the branch shows its screens in (SystemLanguage), with their text direction.
    /// </summary>
    public class SystemLanguageRepository : BaseRepository
    {
        public SystemLanguageRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The language whose symbol ("ar", "en", ...) is given; null when the branch has none.
        /// </summary>
        public SystemLanguageModel GetLanguageBySymbol(string symbol)
        {
            return DapperDataLayer.Query<SystemLanguageModel>(ConnectionString,
                    "SELECT * FROM [dbo].[SystemLanguage] WHERE [Symbol] = @Symbol",
                    new Dictionary<string, object> { { "Symbol", symbol } })
                .FirstOrDefault();
        }
    }
}
