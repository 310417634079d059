using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// The countries of the branch database (table Country).
    /// </summary>
    public class CountryRepository : BaseRepository
    {
        public CountryRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The countries for a drop-down, named in the user's language (both names given).
        /// </summary>
        public List<LookupModel> GetCountries()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [CountryCode] AS [LookupCode], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [LookupName], [Arabic_Name] AS [LookupNameAr] FROM [dbo].[Country] ORDER BY [CountryCode]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }
    }
}
