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

        /// <summary>
        /// The divisions open at the location (every division when none is given), their names
        /// preceded by their code ("1 - Finance").
        /// </summary>
        public List<DivisionModel> GetDivisionsWithCodes(byte? locationCode = null)
        {
            var divisions = DapperDataLayer.Query<DivisionModel>(ConnectionString,
                                "SELECT [DivisionCode], [Name], [Arabic_Name] FROM [dbo].[Divisions] WHERE @LocationCode IS NULL OR [MandatoryLocation] IS NULL OR [MandatoryLocation] = @LocationCode ORDER BY [DivisionCode]",
                                new Dictionary<string, object> { { "LocationCode", locationCode } })
                            .ToList();
            divisions.ForEach(p =>
            {
                p.Name = p.DivisionCode + " - " + p.Name;
                p.Arabic_Name = p.DivisionCode + " - " + p.Arabic_Name;
            });
            return divisions;
        }

        /// <summary>
        /// The open division groups (table DivisionsGroup), by code.
        /// </summary>
        public List<DivisionsGroupModel> GetDivisionsGroupList()
        {
            return DapperDataLayer.Query<DivisionsGroupModel>(ConnectionString,
                       "SELECT [DivisionGroupCode], [Name], [Arabic_Name] FROM [dbo].[DivisionsGroup] WHERE [Closed] IS NULL OR [Closed] = 0 ORDER BY [DivisionGroupCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }

        private const string DivisionColumns = "d.[DivisionCode], d.[Name], d.[Arabic_Name]";

        /// <summary>
        /// The divisions open at the location (every division when none is given), by name. The
        /// father code is taken for callers that pass it; divisions have no parent in the table.
        /// </summary>
        public List<DivisionModel> GetDivisions(byte? locationCode, string fatherCode)
        {
            return GetDivisionsWithCodeByLocations(locationCode.HasValue ? new List<int?> { locationCode } : null, DropDownTextKinds.NameOnly);
        }

        /// <summary>
        /// The divisions open at any of the locations (every division when none is given; one with no
        /// mandatory location is open everywhere), with their names as kind says.
        /// </summary>
        public List<DivisionModel> GetDivisionsWithCodeByLocations(List<int?> locationCodes, DropDownTextKinds kind = DropDownTextKinds.WithCode)
        {
            var locations = locationCodes?.Where(p => p.HasValue).Select(p => p.Value).ToList() ?? new List<int>();
            return WithCodes(DapperDataLayer.Query<DivisionModel>(ConnectionString,
                    "SELECT " + DivisionColumns + " FROM [dbo].[Divisions] d WHERE @All = 1 OR d.[MandatoryLocation] IS NULL OR d.[MandatoryLocation] IN @LocationCodes ORDER BY d.[DivisionCode]",
                    new Dictionary<string, object> { { "All", locations.Count == 0 ? 1 : 0 }, { "LocationCodes", locations.Count == 0 ? new List<int> { 0 } : locations } })
                .ToList(), kind);
        }

        /// <summary>
        /// The user's divisions (a comma separated list of codes, as the session keeps them), with
        /// their names as kind says.
        /// </summary>
        public List<DivisionModel> GetUserDivisions(string userDivisions, DropDownTextKinds kind)
        {
            var codes = SplitCodes(userDivisions);
            if (codes.Count == 0)
            {
                return new List<DivisionModel>();
            }
            return WithCodes(DapperDataLayer.Query<DivisionModel>(ConnectionString,
                    "SELECT " + DivisionColumns + " FROM [dbo].[Divisions] d WHERE d.[DivisionCode] IN @DivisionCodes ORDER BY d.[DivisionCode]",
                    new Dictionary<string, object> { { "DivisionCodes", codes } })
                .ToList(), kind);
        }

        /// <summary>
        /// The division of the employee and the divisions the employee manages.
        /// </summary>
        public List<DivisionModel> GetUserDivisions(int employeeCode)
        {
            return DapperDataLayer.Query<DivisionModel>(ConnectionString,
                       "SELECT " + DivisionColumns + " FROM [dbo].[Divisions] d WHERE d.[ManagerCode] = @EmployeeCode " +
                       "OR d.[DivisionCode] IN (SELECT e.[DivisionCode] FROM [dbo].[Employees] e WHERE e.[EmployeeCode] = @EmployeeCode) ORDER BY d.[DivisionCode]",
                       new Dictionary<string, object> { { "EmployeeCode", employeeCode } })
                   .ToList();
        }

        /// <summary>
        /// The user's divisions (a comma separated list of codes) open at the location (all of them
        /// when none is given), code before name.
        /// </summary>
        public List<DivisionModel> GetDivisionsByUser(string userDivisions, byte? locationCode)
        {
            var codes = SplitCodes(userDivisions);
            return GetDivisionsWithCodes(locationCode).Where(p => codes.Contains(p.DivisionCode)).ToList();
        }

        /// <summary>
        /// The divisions whose code or name contains the filter (every division when it is empty).
        /// </summary>
        public List<DivisionModel> GetFilterAllDivisions(string filter)
        {
            return DapperDataLayer.Query<DivisionModel>(ConnectionString,
                       "SELECT " + DivisionColumns + " FROM [dbo].[Divisions] d WHERE @Filter = '' OR d.[DivisionCode] LIKE @Like OR d.[Name] LIKE @Like OR d.[Arabic_Name] LIKE @Like ORDER BY d.[DivisionCode]",
                       new Dictionary<string, object> { { "Filter", filter ?? string.Empty }, { "Like", "%" + filter + "%" } })
                   .ToList();
        }

        /// <summary>
        /// The division of the code as the list a multi-select starts with (empty when there is none).
        /// </summary>
        public List<DivisionModel> GetDivisionByCode(string code)
        {
            return GetUserDivisions(code ?? string.Empty, DropDownTextKinds.WithCode);
        }

        /// <summary>
        /// The divisions the employee manages.
        /// </summary>
        public List<DivisionModel> GetDivisionEmpManger(int employeeCode)
        {
            return DapperDataLayer.Query<DivisionModel>(ConnectionString,
                       "SELECT " + DivisionColumns + " FROM [dbo].[Divisions] d WHERE d.[ManagerCode] = @EmployeeCode ORDER BY d.[DivisionCode]",
                       new Dictionary<string, object> { { "EmployeeCode", employeeCode } })
                   .ToList();
        }

        /// <summary>
        /// The projects (table Projects) for a drop-down, by code.
        /// </summary>
        public List<LookupModel> GetAllProjects()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT [ProjectCode] AS [LookupCode], " + (LanguageId == Languages.Arabic ? "[Arabic_Name]" : "[Name]") + " AS [LookupName] FROM [dbo].[Projects] ORDER BY [ProjectCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }

        private static List<DivisionModel> WithCodes(List<DivisionModel> divisions, DropDownTextKinds kind)
        {
            if (kind == DropDownTextKinds.WithCode || kind == DropDownTextKinds.CodeAndName || kind == DropDownTextKinds.NameWithCode || kind == DropDownTextKinds.WithCodeFully)
            {
                divisions.ForEach(d =>
                {
                    d.Name = d.DivisionCode + " - " + d.Name;
                    d.Arabic_Name = d.DivisionCode + " - " + d.Arabic_Name;
                });
            }
            return divisions;
        }

        private static List<string> SplitCodes(string codes)
        {
            return (codes ?? string.Empty).Split(',').Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
        }
    }
}
