using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;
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

        public List<PositionModel> GetAll()
        {
            return GetAllPositions();
        }

        /// <summary>
        /// Every position, by code, named as the drop-down kind asks: the kinds that show the code put
        /// "code - " before both names.
        /// </summary>
        public List<PositionModel> GetAllPositions(DropDownTextKinds textKind = DropDownTextKinds.NameOnly)
        {
            var positions = DapperDataLayer.Query<PositionModel>(ConnectionString,
                "SELECT [PositionCode], [Name], [Arabic_Name], ISNULL([MinimumSalary], 0) AS [MinimumSalary], ISNULL([MaximumSalary], 0) AS [MaximumSalary] FROM [dbo].[Positions] ORDER BY [PositionCode]",
                new Dictionary<string, object>()).ToList();
            var withCode = new[] { DropDownTextKinds.WithCode, DropDownTextKinds.CodeAndName, DropDownTextKinds.WithCodeFully, DropDownTextKinds.NameWithCode, DropDownTextKinds.WithCodes };
            if (withCode.Contains(textKind))
            {
                positions.ForEach(p =>
                {
                    p.Name = p.PositionCode + " - " + p.Name;
                    p.Arabic_Name = p.PositionCode + " - " + p.Arabic_Name;
                });
            }
            return positions;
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

        /// <summary>
        /// The positions held by employees of the section.
        /// </summary>
        public List<PositionModel> GetPositionsBySection(string sectionCode)
        {
            return GetPositionsBySections(new List<string> { sectionCode });
        }

        /// <summary>
        /// The positions held by employees of these sections (as GetPositionsBySections).
        /// </summary>
        public List<PositionModel> GetAllPositionsBySectionsCode(List<string> sectionCodes)
        {
            return GetPositionsBySections(sectionCodes);
        }

        /// <summary>
        /// Whether a total salary is above the position's maximum salary (a position without a maximum
        /// has no budget to overload); overloadAmount is by how much, else 0.
        /// </summary>
        public bool CheckIsOverloadBudget(string positionCode, double totalSalary, out int overloadAmount)
        {
            var position = GetById(positionCode);
            overloadAmount = 0;
            if (position == null || position.MaximumSalary <= 0 || totalSalary <= (double)position.MaximumSalary)
            {
                return false;
            }
            overloadAmount = (int)System.Math.Ceiling(totalSalary - (double)position.MaximumSalary);
            return true;
        }

        /// <summary>
        /// The position of the employee, or null.
        /// </summary>
        public PositionModel GetPositionsByEmpCode(int employeeCode)
        {
            return DapperDataLayer.Query<PositionModel>(ConnectionString,
                "SELECT p.[PositionCode], p.[Name], p.[Arabic_Name], ISNULL(p.[MinimumSalary], 0) AS [MinimumSalary], ISNULL(p.[MaximumSalary], 0) AS [MaximumSalary] FROM [dbo].[Positions] p INNER JOIN [dbo].[Employees] e ON e.[PositionCode] = p.[PositionCode] WHERE e.[EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The positions of these position groups (every position when none are given).
        /// </summary>
        public List<PositionModel> GetAllPositionsByGroupCode(List<int?> positionGroupCodes)
        {
            var codes = (positionGroupCodes ?? new List<int?>()).Where(p => p.HasValue).Select(p => p.Value).ToList();
            return DapperDataLayer.Query<PositionModel>(ConnectionString,
                "SELECT p.[PositionCode], p.[Name], p.[Arabic_Name], ISNULL(p.[MinimumSalary], 0) AS [MinimumSalary], ISNULL(p.[MaximumSalary], 0) AS [MaximumSalary] FROM [dbo].[Positions] p" + (codes.Count > 0 ? " WHERE p.[PositionGroupCode] IN @Codes" : "") + " ORDER BY p.[PositionCode]",
                new Dictionary<string, object> { { "Codes", codes } }).ToList();
        }

        /// <summary>
        /// The position groups, by code.
        /// </summary>
        public List<PositionsGroupModel> GetPositionsGroupList()
        {
            return DapperDataLayer.Query<PositionsGroupModel>(ConnectionString,
                "SELECT [PositionGroupCode], [Name], [Arabic_Name] FROM [dbo].[PositionGroup] ORDER BY [PositionGroupCode]",
                new Dictionary<string, object>()).ToList();
        }

        /// <summary>
        /// The positions of these levels (every position when none are given).
        /// </summary>
        public List<PositionModel> GetAllPositionsByLevelCode(List<byte?> levelCodes)
        {
            var codes = (levelCodes ?? new List<byte?>()).Where(p => p.HasValue).Select(p => (int)p.Value).ToList();
            return DapperDataLayer.Query<PositionModel>(ConnectionString,
                "SELECT p.[PositionCode], p.[Name], p.[Arabic_Name], ISNULL(p.[MinimumSalary], 0) AS [MinimumSalary], ISNULL(p.[MaximumSalary], 0) AS [MaximumSalary] FROM [dbo].[Positions] p" + (codes.Count > 0 ? " WHERE p.[LevelCode] IN @Codes" : "") + " ORDER BY p.[PositionCode]",
                new Dictionary<string, object> { { "Codes", codes } }).ToList();
        }
    }
}
