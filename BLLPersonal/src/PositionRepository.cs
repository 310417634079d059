using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Personal;

namespace BLL.Personal
{
    /// <summary>
    /// The positions (jobs) of the branch (table Positions).
    /// </summary>
    public class PositionRepository : BaseRepository
    {
        public PositionRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The position with this code, or null.
        /// </summary>
        public PositionModel GetById(string positionCode)
        {
            return DapperDataLayer.Query<PositionModel>(ConnectionString,
                "SELECT [PositionCode], [Name], [Arabic_Name], ISNULL([MinimumSalary], 0) AS [MinimumSalary], ISNULL([MaximumSalary], 0) AS [MaximumSalary] FROM [dbo].[Positions] WHERE [PositionCode] = @PositionCode",
                new Dictionary<string, object> { { "PositionCode", positionCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The positions held by employees of these sections, by code.
        /// </summary>
        public List<PositionModel> GetPositionsBySections(List<string> sectionCodes)
        {
            return DapperDataLayer.Query<PositionModel>(ConnectionString,
                "SELECT p.[PositionCode], p.[Name], p.[Arabic_Name], ISNULL(p.[MinimumSalary], 0) AS [MinimumSalary], ISNULL(p.[MaximumSalary], 0) AS [MaximumSalary] FROM [dbo].[Positions] p " +
                "WHERE EXISTS (SELECT 1 FROM [dbo].[Employees] e WHERE e.[PositionCode] = p.[PositionCode] AND e.[SectionCode] IN @SectionCodes) ORDER BY p.[PositionCode]",
                new Dictionary<string, object> { { "SectionCodes", sectionCodes ?? new List<string>() } }).ToList();
        }
    }
}
