using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DAL.Common;
using Models.Base;
using Models.BasicData;
using Models.Common;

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
        /// The section with this code, its names, department, division and manager, or null.
        /// </summary>
        public SectionModel GetSectionByCode(string sectionCode)
        {
            return GetSectionByCode(sectionCode, DropDownTextKinds.NameOnly);
        }

        /// <summary>
        /// The section with this code and its names, or null.
        /// </summary>
        public SectionModel GetSectionByCode(string sectionCode, DropDownTextKinds kind)
        {
            return DapperDataLayer.Query<SectionModel>(ConnectionString,
                       "SELECT s.[SectionCode], s.[Name], s.[Arabic_Name], s.[DepartmentCode], d.[DivisionCode], s.[ManagerCode] FROM [dbo].[Sections] s " +
                       "LEFT JOIN [dbo].[Departments] d ON d.[DepartmentCode] = s.[DepartmentCode] WHERE s.[SectionCode] = @SectionCode",
                       new Dictionary<string, object> { { "SectionCode", sectionCode } })
                   .FirstOrDefault();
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

        private const string OpenAtLocation = "([Closed] IS NULL OR [Closed] = 0) AND (@LocationCode IS NULL OR [MandatoryLocation] IS NULL OR [MandatoryLocation] = @LocationCode) ";

        private static List<SectionModel> WithCodes(List<SectionModel> sections, DropDownTextKinds kind)
        {
            if (kind == DropDownTextKinds.WithCode || kind == DropDownTextKinds.CodeAndName || kind == DropDownTextKinds.NameWithCode || kind == DropDownTextKinds.WithCodeFully)
            {
                sections.ForEach(p =>
                {
                    p.Name = p.SectionCode + " - " + p.Name;
                    p.Arabic_Name = p.SectionCode + " - " + p.Arabic_Name;
                });
            }
            return sections;
        }

        private List<SectionModel> Query(string where, Dictionary<string, object> parameters, DropDownTextKinds kind = DropDownTextKinds.NameOnly)
        {
            return WithCodes(DapperDataLayer.Query<SectionModel>(ConnectionString,
                       "SELECT [SectionCode], [Name], [Arabic_Name] FROM [dbo].[Sections] WHERE " + where + " ORDER BY [SectionCode]", parameters)
                   .ToList(), kind);
        }

        /// <summary>
        /// The open sections of the department (every open section when none is given), names as kind says.
        /// </summary>
        public List<SectionModel> GetSections(string departmentCode, DropDownTextKinds kind)
        {
            return Query(OpenAtLocation + "AND (@DepartmentCode IS NULL OR [DepartmentCode] = @DepartmentCode)",
                new Dictionary<string, object> { { "LocationCode", null }, { "DepartmentCode", string.IsNullOrEmpty(departmentCode) ? null : departmentCode } }, kind);
        }

        /// <summary>
        /// The open sections of these departments, code before name.
        /// </summary>
        public List<SectionModel> GetSectionsWithCodeByDepartments(List<string> departmentCodes)
        {
            return Query(OpenAtLocation + "AND [DepartmentCode] IN @DepartmentCodes",
                new Dictionary<string, object> { { "LocationCode", null }, { "DepartmentCodes", departmentCodes ?? new List<string>() } }, DropDownTextKinds.WithCode);
        }

        /// <summary>
        /// The user's open sections at the location.
        /// </summary>
        public List<SectionModel> GetUserSectionsByLocation(List<string> userSections, byte locationCode)
        {
            return Query(OpenAtLocation + "AND [SectionCode] IN @SectionCodes",
                new Dictionary<string, object> { { "LocationCode", (int)locationCode }, { "SectionCodes", userSections ?? new List<string>() } });
        }

        /// <summary>
        /// The user's open sections at the location as code and name pairs, the code before the name.
        /// </summary>
        public List<LookupModel> GetUserSectionsByLocationForApi(List<string> userSections, byte locationCode)
        {
            return WithCodes(GetUserSectionsByLocation(userSections, locationCode), DropDownTextKinds.WithCode)
                .Select(p => new LookupModel { LookUpCodeStr = p.SectionCode, LookupName = LanguageId == Languages.Arabic ? p.Arabic_Name : p.Name }).ToList();
        }

        /// <summary>
        /// The user's open sections of the department (of every department when none is given).
        /// </summary>
        public List<SectionModel> GetUserSections(List<string> userSections, string departmentCode, DropDownTextKinds kind)
        {
            return Query(OpenAtLocation + "AND [SectionCode] IN @SectionCodes AND (@DepartmentCode IS NULL OR [DepartmentCode] = @DepartmentCode)",
                new Dictionary<string, object> { { "LocationCode", null }, { "SectionCodes", userSections ?? new List<string>() }, { "DepartmentCode", string.IsNullOrEmpty(departmentCode) ? null : departmentCode } }, kind);
        }

        /// <summary>
        /// The user's open sections at the location, of the department when one is given, whose code
        /// or name contains the filter; code before name.
        /// </summary>
        public List<SectionModel> GetSectionsByDepartmentFilter(byte? locationCode, List<string> userSections, string departmentCode, string filter)
        {
            return Query(OpenAtLocation + "AND [SectionCode] IN @SectionCodes AND (@DepartmentCode IS NULL OR [DepartmentCode] = @DepartmentCode) " +
                         "AND (@Filter = '' OR [SectionCode] LIKE @Like OR [Name] LIKE @Like OR [Arabic_Name] LIKE @Like)",
                new Dictionary<string, object>
                {
                    { "LocationCode", (int?)locationCode }, { "SectionCodes", userSections ?? new List<string>() },
                    { "DepartmentCode", string.IsNullOrEmpty(departmentCode) ? null : departmentCode }, { "Filter", filter ?? string.Empty }, { "Like", "%" + filter + "%" }
                }, DropDownTextKinds.WithCode);
        }

        /// <summary>
        /// The open sections at the location, of the division and department when given, whose code or
        /// name contains the filter; code before name.
        /// </summary>
        public List<SectionModel> GetSectionsByFilter(byte? locationCode, string filter, string divisionCode, string departmentCode)
        {
            return Query(OpenAtLocation + "AND (@DepartmentCode IS NULL OR [DepartmentCode] = @DepartmentCode) " +
                         "AND (@DivisionCode IS NULL OR [DepartmentCode] IN (SELECT d.[DepartmentCode] FROM [dbo].[Departments] d WHERE d.[DivisionCode] = @DivisionCode)) " +
                         "AND (@Filter = '' OR [SectionCode] LIKE @Like OR [Name] LIKE @Like OR [Arabic_Name] LIKE @Like)",
                new Dictionary<string, object>
                {
                    { "LocationCode", (int?)locationCode }, { "DepartmentCode", string.IsNullOrEmpty(departmentCode) ? null : departmentCode },
                    { "DivisionCode", string.IsNullOrEmpty(divisionCode) ? null : divisionCode }, { "Filter", filter ?? string.Empty }, { "Like", "%" + filter + "%" }
                }, DropDownTextKinds.WithCode);
        }

        /// <summary>
        /// The manager of the section (code and name in the language); empty when it has none.
        /// </summary>
        public LookupModel GetManagerEmpSection(string sectionCode, Languages language)
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                       "SELECT e.[EmployeeCode] AS LookupCode, " + (language == Languages.Arabic ? "e.[Arabic_Name]" : "e.[Name]") + " AS LookupName " +
                       "FROM [dbo].[Sections] s INNER JOIN [dbo].[Employees] e ON e.[EmployeeCode] = s.[ManagerCode] WHERE s.[SectionCode] = @SectionCode",
                       new Dictionary<string, object> { { "SectionCode", sectionCode } })
                   .FirstOrDefault() ?? new LookupModel();
        }

        /// <summary>
        /// The cost center of the section.
        /// </summary>
        public string GetCostCenterBySectionCode(string sectionCode)
        {
            return DapperDataLayer.Query<string>(ConnectionString,
                       "SELECT [CostCenter] FROM [dbo].[Sections] WHERE [SectionCode] = @SectionCode",
                       new Dictionary<string, object> { { "SectionCode", sectionCode } })
                   .FirstOrDefault();
        }

        /// <summary>
        /// The open section groups (table SectionsGroup), by code.
        /// </summary>
        public List<SectionsGroupModel> GetSectionsGroupList()
        {
            return DapperDataLayer.Query<SectionsGroupModel>(ConnectionString,
                       "SELECT [SectionGroupCode], [Name], [Arabic_Name] FROM [dbo].[SectionsGroup] WHERE [Closed] IS NULL OR [Closed] = 0 ORDER BY [SectionGroupCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }

        /// <summary>
        /// The open sections of these departments and section groups (any department, any group when
        /// the list is empty), code before name.
        /// </summary>
        public List<SectionModel> GetSectionsByDepartmentsAndGroups(List<string> departmentCodes, List<int?> groupCodes)
        {
            var groups = (groupCodes ?? new List<int?>()).Where(p => p.HasValue).Select(p => p.Value).ToList();
            bool allDepartments = departmentCodes == null || departmentCodes.Count == 0;
            return Query(OpenAtLocation + "AND (@AllDepartments = 1 OR [DepartmentCode] IN @DepartmentCodes) AND (@AllGroups = 1 OR [SectionGroupCode] IN @GroupCodes)",
                new Dictionary<string, object>
                {
                    { "LocationCode", null }, { "AllDepartments", allDepartments ? 1 : 0 }, { "DepartmentCodes", allDepartments ? new List<string> { string.Empty } : departmentCodes },
                    { "AllGroups", groups.Count == 0 ? 1 : 0 }, { "GroupCodes", groups.Count == 0 ? new List<int> { 0 } : groups }
                }, DropDownTextKinds.WithCode);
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
    

        /// <summary>
        /// The open sections of every location whose code or name contains the filter; code before name.
        /// </summary>
        public List<SectionModel> GetFilterAllSections(string filter)
        {
            return GetSectionsByFilter(null, filter, null, null);
        }

        /// <summary>
        /// The open sections of the location whose code or name contains the filter; code before name.
        /// </summary>
        public List<SectionModel> GetSectionsFilter(byte? locationCode, string filter)
        {
            return GetSectionsByFilter(locationCode, filter, null, null);
        }

        /// <summary>
        /// The sections of these codes (comma separated), as a multi-select shows them; code before name.
        /// </summary>
        public List<SectionModel> GetSectionUsersByCode(string sectionCodes)
        {
            List<string> codes = (sectionCodes ?? string.Empty).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
            return Query("[SectionCode] IN @SectionCodes", new Dictionary<string, object> { { "SectionCodes", codes } }, DropDownTextKinds.WithCode);
        }

        /// <summary>
        /// The open sections the employee manages; code before name.
        /// </summary>
        public List<SectionModel> GetEmpSectionManger(int employeeCode)
        {
            return Query(OpenAtLocation + "AND [ManagerCode] = @EmployeeCode",
                new Dictionary<string, object> { { "LocationCode", null }, { "EmployeeCode", employeeCode } }, DropDownTextKinds.WithCode);
        }
    }
}
