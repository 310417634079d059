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
        /// The open sections of the location, of the department when one is given. A section with a
        /// MandatoryLocation belongs to that location only, one without it to every location (no
        /// location given: every open section).
        /// </summary>
        public List<Models.Appraisal.SectionModel> GetSections(byte? locationCode, string departmentCode = null)
        {
            return DapperDataLayer.Query<Models.Appraisal.SectionModel>(ConnectionString,
                       "SELECT [SectionCode], [Name], [Arabic_Name], [DepartmentCode], [MandatoryLocation] FROM [dbo].[Sections] " +
                       "WHERE ([Closed] IS NULL OR [Closed] = 0) AND (@LocationCode IS NULL OR [MandatoryLocation] IS NULL OR [MandatoryLocation] = @LocationCode) " +
                       "AND (@DepartmentCode IS NULL OR [DepartmentCode] = @DepartmentCode) ORDER BY [SectionCode]",
                       new Dictionary<string, object> { { "LocationCode", (int?)locationCode }, { "DepartmentCode", string.IsNullOrEmpty(departmentCode) ? null : departmentCode } })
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
