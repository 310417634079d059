using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The departments of the branch database (table Departments).
    /// </summary>
    public class DepartmentRepository : BaseRepository
    {
        public DepartmentRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// Every department, by code.
        /// </summary>
        public List<DepartmentModel> GetAllDepartments()
        {
            return DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                       "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] ORDER BY [DepartmentCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }

        /// <summary>
        /// The departments that have employees at the location (every department when none is
        /// given), for a drop-down: the code is the department code, the text as kind says.
        /// </summary>
        public List<LookupModel> GetDepartments(byte? locationCode, DropDownTextKinds kind)
        {
            var departments = DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                    "SELECT d.[DepartmentCode], d.[Name], d.[Arabic_Name] FROM [dbo].[Departments] d " +
                    "WHERE @LocationCode IS NULL OR EXISTS (SELECT 1 FROM [dbo].[Employees] e WHERE e.[DepartmentCode] = d.[DepartmentCode] AND e.[LocationCode] = @LocationCode) " +
                    "ORDER BY d.[DepartmentCode]",
                    new Dictionary<string, object> { { "LocationCode", locationCode } })
                .ToList();
            return ToLookups(departments, kind);
        }

        /// <summary>
        /// The departments of the division (every department when none is given), for a drop-down
        /// as GetDepartments by location.
        /// </summary>
        public List<LookupModel> GetDepartments(string divisionCode, DropDownTextKinds kind)
        {
            return GetDepartmentsWithCodeByDivisions(string.IsNullOrEmpty(divisionCode) ? null : new List<string> { divisionCode }, kind);
        }

        /// <summary>
        /// The departments of these divisions (every department when none is given), code before name.
        /// </summary>
        public List<LookupModel> GetDepartmentsWithCodeByDivisions(List<string> divisionCodes, DropDownTextKinds kind = DropDownTextKinds.WithCode)
        {
            bool all = divisionCodes == null || divisionCodes.Count == 0;
            var departments = DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                    "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] WHERE @All = 1 OR [DivisionCode] IN @DivisionCodes ORDER BY [DepartmentCode]",
                    new Dictionary<string, object> { { "All", all ? 1 : 0 }, { "DivisionCodes", all ? new List<string> { string.Empty } : divisionCodes } })
                .ToList();
            return ToLookups(departments, kind);
        }

        /// <summary>
        /// The departments of the location that are among the user's (a comma separated list of codes).
        /// </summary>
        public List<LookupModel> GetDepartmentsByLocationAndUSerDep(byte? locationCode, string userDepartments, DropDownTextKinds kind)
        {
            var codes = SplitCodes(userDepartments);
            return GetDepartments(locationCode, kind).Where(p => codes.Contains(p.LookUpCodeStr)).ToList();
        }

        private List<LookupModel> ToLookups(List<DepartmentModel> departments, DropDownTextKinds kind)
        {
            return departments.Select(d =>
            {
                string name = LanguageId == Languages.Arabic ? d.Arabic_Name : d.Name;
                switch (kind)
                {
                    case DropDownTextKinds.Code:
                        name = d.DepartmentCode;
                        break;
                    case DropDownTextKinds.WithCode:
                    case DropDownTextKinds.WithCodeFully:
                    case DropDownTextKinds.CodeAndName:
                    case DropDownTextKinds.FullDescription:
                        name = d.DepartmentCode + " - " + name;
                        break;
                    case DropDownTextKinds.ArabicEnglishName:
                        name = d.Arabic_Name + " - " + d.Name;
                        break;
                }
                return new LookupModel { LookUpCodeStr = d.DepartmentCode, LookupName = name };
            }).ToList();
        }

        /// <summary>
        /// The departments of these codes, of the division when one is given, with their names as
        /// kind says (the code before the name for the kinds with a code).
        /// </summary>
        public List<DepartmentModel> GetUserDepartments(List<string> departmentCodes, string divisionCode, DropDownTextKinds kind)
        {
            if (departmentCodes == null || departmentCodes.Count == 0)
            {
                return new List<DepartmentModel>();
            }
            var departments = DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                    "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] WHERE [DepartmentCode] IN @DepartmentCodes " +
                    "AND (@DivisionCode IS NULL OR [DivisionCode] = @DivisionCode) ORDER BY [DepartmentCode]",
                    new Dictionary<string, object> { { "DepartmentCodes", departmentCodes }, { "DivisionCode", string.IsNullOrEmpty(divisionCode) ? null : divisionCode } })
                .ToList();
            return WithCodes(departments, kind);
        }

        private static List<DepartmentModel> WithCodes(List<DepartmentModel> departments, DropDownTextKinds kind)
        {
            if (kind == DropDownTextKinds.WithCode || kind == DropDownTextKinds.CodeAndName || kind == DropDownTextKinds.NameWithCode || kind == DropDownTextKinds.WithCodeFully)
            {
                departments.ForEach(d =>
                {
                    d.Name = d.DepartmentCode + " - " + d.Name;
                    d.Arabic_Name = d.DepartmentCode + " - " + d.Arabic_Name;
                });
            }
            return departments;
        }

        private static List<string> SplitCodes(string codes)
        {
            return (codes ?? string.Empty).Split(',').Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
        }

        /// <summary>
        /// The user's departments (a comma separated list of codes, as the session keeps them), of the division when one is given.
        /// </summary>
        public List<DepartmentModel> GetUserDepartments(string userDepartments, string divisionCode, DropDownTextKinds kind)
        {
            return GetUserDepartments(SplitCodes(userDepartments), divisionCode, kind);
        }

        /// <summary>
        /// The user's departments (a comma separated list of codes) of these divisions (of all when none is given).
        /// </summary>
        public List<DepartmentModel> GetUserDepartments(string userDepartments, List<string> divisionCodes, DropDownTextKinds kind)
        {
            var codes = SplitCodes(userDepartments);
            if (codes.Count == 0)
            {
                return new List<DepartmentModel>();
            }
            bool all = divisionCodes == null || divisionCodes.Count == 0;
            var departments = DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                    "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] WHERE [DepartmentCode] IN @DepartmentCodes " +
                    "AND (@All = 1 OR [DivisionCode] IN @DivisionCodes) ORDER BY [DepartmentCode]",
                    new Dictionary<string, object> { { "DepartmentCodes", codes }, { "All", all ? 1 : 0 }, { "DivisionCodes", all ? new List<string> { string.Empty } : divisionCodes } })
                .ToList();
            return WithCodes(departments, kind);
        }

        /// <summary>
        /// The department of the employee's section and the departments the employee manages.
        /// </summary>
        public List<DepartmentModel> GetUserDepartments(int employeeCode)
        {
            return DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                       "SELECT d.[DepartmentCode], d.[Name], d.[Arabic_Name] FROM [dbo].[Departments] d WHERE d.[ManagerCode] = @EmployeeCode " +
                       "OR d.[DepartmentCode] IN (SELECT s.[DepartmentCode] FROM [dbo].[Employees] e INNER JOIN [dbo].[Sections] s ON s.[SectionCode] = e.[SectionCode] WHERE e.[EmployeeCode] = @EmployeeCode) " +
                       "ORDER BY d.[DepartmentCode]",
                       new Dictionary<string, object> { { "EmployeeCode", employeeCode } })
                   .ToList();
        }

        /// <summary>
        /// The departments the employee manages.
        /// </summary>
        public List<DepartmentModel> GetDepartmentEmpManger(int employeeCode)
        {
            return DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                       "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] WHERE [ManagerCode] = @EmployeeCode ORDER BY [DepartmentCode]",
                       new Dictionary<string, object> { { "EmployeeCode", employeeCode } })
                   .ToList();
        }

        /// <summary>
        /// The departments whose code or name contains the filter (every department when it is empty).
        /// </summary>
        public List<DepartmentModel> GetFilterAllDepartments(string filter)
        {
            return DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                       "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] WHERE @Filter = '' OR [DepartmentCode] LIKE @Like OR [Name] LIKE @Like OR [Arabic_Name] LIKE @Like ORDER BY [DepartmentCode]",
                       new Dictionary<string, object> { { "Filter", filter ?? string.Empty }, { "Like", "%" + filter + "%" } })
                   .ToList();
        }

        /// <summary>
        /// The department of the code as the list a multi-select starts with (empty when there is none).
        /// </summary>
        public List<DepartmentModel> GetDepartmentByCodeForMulSelect(string code)
        {
            return GetUserDepartments(new List<string> { code ?? string.Empty }, null, DropDownTextKinds.WithCode);
        }

        /// <summary>
        /// The department groups (table DepartmentsGroup), open ones, by code.
        /// </summary>
        public List<DepartmentsGroupModel> GetDepartmentsGroupList()
        {
            return DapperDataLayer.Query<DepartmentsGroupModel>(ConnectionString,
                       "SELECT [DepartmentGroupCode], [Name], [Arabic_Name] FROM [dbo].[DepartmentsGroup] WHERE [Closed] IS NULL OR [Closed] = 0 ORDER BY [DepartmentGroupCode]",
                       new Dictionary<string, object>())
                   .ToList();
        }

        /// <summary>
        /// The departments of these codes, with their names as textKind says (as GetUserDepartments).
        /// </summary>
        public List<DepartmentModel> GetDepartmentsByCodes(List<string> departmentCodes, DropDownTextKinds textKind = DropDownTextKinds.NameOnly)
        {
            return GetUserDepartments(departmentCodes, null, textKind);
        }

        /// <summary>
        /// The departments among the user's (a comma separated list of codes) whose manager is the
        /// employee.
        /// </summary>
        public List<DepartmentModel> GetUserDepartmentsByManagerCode(string userDepartments, int employeeCode, DropDownTextKinds kind)
        {
            return WithCodes(GetUserDepartmentsByManagerCode(userDepartments, employeeCode), kind);
        }

        public List<DepartmentModel> GetUserDepartmentsByManagerCode(string userDepartments, int employeeCode)
        {
            var codes = SplitCodes(userDepartments);
            if (codes.Count == 0)
            {
                return new List<DepartmentModel>();
            }
            return DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                       "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] WHERE [DepartmentCode] IN @DepartmentCodes AND [ManagerCode] = @ManagerCode ORDER BY [DepartmentCode]",
                       new Dictionary<string, object> { { "DepartmentCodes", codes }, { "ManagerCode", employeeCode } })
                   .ToList();
        }

        /// <summary>
        /// One department by its code; an empty one when there is none.
        /// </summary>
        public DepartmentModel GetDepartmentByCode(string departmentCode)
        {
            return DapperDataLayer.Query<DepartmentModel>(ConnectionString,
                       "SELECT [DepartmentCode], [Name], [Arabic_Name] FROM [dbo].[Departments] WHERE [DepartmentCode] = @DepartmentCode",
                       new Dictionary<string, object> { { "DepartmentCode", departmentCode } })
                   .FirstOrDefault() ?? new DepartmentModel();
        }
    }
}
