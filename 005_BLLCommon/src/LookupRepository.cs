using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// Look-up lists of the branch database.
    /// </summary>
    public class LookupRepository : BaseRepository
    {
        public LookupRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The number of the last database update applied to the branch (ConfigParameter
        /// "UpdateNumber"), shown as the application's version; empty when not set.
        /// </summary>
        public string GetUpdateNumberConfigurationUpdate()
        {
            return DapperDataLayer.Query<string>(ConnectionString,
                       "SELECT [ConfigValue] FROM [dbo].[ConfigParameter] WHERE [ConfigKey] = @ConfigKey",
                       new Dictionary<string, object> { { "ConfigKey", "UpdateNumber" } })
                   .FirstOrDefault() ?? string.Empty;
        }
    }
}
