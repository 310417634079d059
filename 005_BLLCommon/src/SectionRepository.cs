using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DAL.Common;
using Models.Base;
using Models.BasicData;

namespace BLL.Common
{
    /// <summary>
    /// The sections of the branch database (table Sections).
    /// </summary>
    public class SectionRepository : BaseRepository
    {
        public SectionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Every section, by code.
        /// </summary>
        public List<SectionModel> GetAllSections()
        {
            return DapperDataLayer.Query<SectionModel>(ConnectionString,
                       "SELECT [SectionCode], [Name], [Arabic_Name] FROM [dbo].[Sections] ORDER BY [SectionCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }

        /// <summary>
        /// The codes of the department's sections.
        /// </summary>
        public List<string> GetSectionCodes(string departmentCode)
        {
            using (var dbContext = new CommonEntities(ConnectionString))
            {
                return dbContext.Set<Section>().Where(p => p.DepartmentCode == departmentCode).Select(p => p.SectionCode).ToList();
            }
        }
    }
}
