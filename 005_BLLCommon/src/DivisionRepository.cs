using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The divisions of the branch database (table Divisions).
    /// </summary>
    public class DivisionRepository : BaseRepository
    {
        public DivisionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Every division, by code.
        /// </summary>
        public List<DivisionModel> GetAllDivisions()
        {
            return DapperDataLayer.Query<DivisionModel>(ConnectionString,
                       "SELECT [DivisionCode], [Name], [Arabic_Name] FROM [dbo].[Divisions] ORDER BY [DivisionCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }
    }
}
