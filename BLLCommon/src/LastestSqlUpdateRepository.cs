using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The database update scripts applied to the branch (ConfigurationUpdate).
    /// </summary>
    public class LastestSqlUpdateRepository : BaseRepository
    {
        private const string Columns = "[UpdateNumber], [FileName], [UpdateDate]";

        public LastestSqlUpdateRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Every applied update, the newest first.
        /// </summary>
        public List<ConfigurationUpdateModel> GetAll()
        {
            return DapperDataLayer.Query<ConfigurationUpdateModel>(ConnectionString,
                "SELECT " + Columns + " FROM [dbo].[ConfigurationUpdate] ORDER BY [UpdateNumber] DESC, [UpdateDate] DESC").ToList();
        }

        /// <summary>
        /// The runs of one update script, the newest first.
        /// </summary>
        public List<ConfigurationUpdateModel> GetAll(int fileNumber)
        {
            return DapperDataLayer.Query<ConfigurationUpdateModel>(ConnectionString,
                    "SELECT " + Columns + " FROM [dbo].[ConfigurationUpdate] WHERE [UpdateNumber] = @UpdateNumber ORDER BY [UpdateDate] DESC",
                    new Dictionary<string, object> { { "UpdateNumber", fileNumber } })
                .ToList();
        }
    }
}
