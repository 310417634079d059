using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// The kinds of relative (family member) an employee can register (RelativeType).
    /// </summary>
    public class RelativeTypeRepository : BaseRepository
    {
        public RelativeTypeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The relative types, named in the user's language.
        /// </summary>
        public List<LookupModel> GetAll()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [RelativeTypeCode] AS [LookupCode], CASE WHEN @Arabic = 1 THEN [Arabic_Name] ELSE [Name] END AS [LookupName] FROM [dbo].[RelativeType] ORDER BY [RelativeTypeCode]",
                       new Dictionary<string, object> { { "Arabic", LanguageId == Languages.Arabic } })
                   .ToList();
        }
    }
}
