using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Attendance;
using Models.Common;
using Models.Personal;
using Models.WorkFlow.ApiDto;

using Models.WorkFlow;

namespace BLL.Personal
{
    /// <summary>
    /// The employees as the workflow needs them: the approver who holds a user type for an
    /// employee or a section, an employee with the user account that signs for them, and the days
    /// off and holidays of the calendar.
    /// </summary>
    public class EmployeeRepository : BaseRepository
    {
        /// <summary>
        /// The user type of the employee's own step in a track.
        /// </summary>
        private const int EmployeeUserType = 1;

        /// <summary>
        /// The user types callers look an employee up by.
        /// </summary>
        public enum UserType
        {
            Employee = UserTypes.Employee
        }

        private const string EmployeeColumns =
            "e.[EmployeeCode], e.[Name], e.[Arabic_Name], e.[EMail], e.[Active], e.[LevelCode], e.[PositionCode], " +
            "e.[DivisionCode], e.[DepartmentCode], e.[SectionCode], e.[HiringDate], ISNULL(u.[SecurityUserCode], 0) AS [UserId], u.[UserName]";

        public EmployeeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The employee with the user account linked to them (UserId 0 without one), their direct
        /// manager (EmployeesExtend), contract type and end, and salary (TotalSalary, StandardNet), or null.
        /// </summary>
        public EmployeeModel GetById(int employeeCode)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT TOP 1 " + EmployeeColumns + ", x.[ManagerCode], e.[ContractCode], e.[ContractExpireDate], e.[TotalSalary], e.[StandardNet], " + NameColumn("c") + " AS [ContractName] " +
                "FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "LEFT JOIN [dbo].[EmployeesExtend] x ON x.[EmployeeExtendCode] = e.[EmployeeCode] " +
                "LEFT JOIN [dbo].[CentralContract] c ON c.[ContractCode] = e.[ContractCode] " +
                "WHERE e.[EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The employee with the names of their department, section and direct manager, or null.
        /// </summary>
        public EmployeeModel GetEmployeeName(int employeeCode)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT TOP 1 e.[EmployeeCode], e.[Name], e.[Name] AS [English_Name], e.[Arabic_Name], e.[EMail], e.[LevelCode], " +
                "d.[Name] AS [DepartmentName], d.[Arabic_Name] AS [DepartmentNameAr], s.[Name] AS [SectionName], s.[Arabic_Name] AS [SectionNameAr], " +
                "m.[Name] AS [DirectManagerName], m.[Arabic_Name] AS [DirectManagerNameAr] " +
                "FROM [dbo].[Employees] e LEFT JOIN [dbo].[Sections] s ON s.[SectionCode] = e.[SectionCode] " +
                "LEFT JOIN [dbo].[Departments] d ON d.[DepartmentCode] = e.[DepartmentCode] " +
                "LEFT JOIN [dbo].[EmployeesExtend] x ON x.[EmployeeExtendCode] = e.[EmployeeCode] " +
                "LEFT JOIN [dbo].[Employees] m ON m.[EmployeeCode] = x.[ManagerCode] " +
                "WHERE e.[EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The employee as the request and signature screens show them: names, level, user account, the
        /// names of their department, section and position, contract end and total salary; null when not found.
        /// The country of the client is taken for callers that pass it; the data read do not depend on it.
        /// </summary>
        public EmployeeModel GetEmployeeInfo(int employeeCode, string country = null)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT TOP 1 " + EmployeeColumns + ", e.[Name] AS [English_Name], e.[ContractExpireDate], e.[TotalSalary], e.[Mobile], " +
                "d.[Name] AS [DepartmentName], d.[Arabic_Name] AS [DepartmentNameAr], s.[Name] AS [SectionName], s.[Arabic_Name] AS [SectionNameAr], " +
                "p.[Name] AS [PositionName], p.[Arabic_Name] AS [PositionNameAr] " +
                "FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "LEFT JOIN [dbo].[Sections] s ON s.[SectionCode] = e.[SectionCode] " +
                "LEFT JOIN [dbo].[Departments] d ON d.[DepartmentCode] = e.[DepartmentCode] " +
                "LEFT JOIN [dbo].[Positions] p ON p.[PositionCode] = e.[PositionCode] " +
                "WHERE e.[EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The employee as request e-mails show them (GetEmployeeInfo); null when not found.
        /// </summary>
        public EmployeeModel GetEmpInfoForEmailTemplate(int? employeeCode)
        {
            return GetEmployeeInfo(employeeCode.GetValueOrDefault());
        }

        /// <summary>
        /// The employee code of a user account, 0 when the account has no employee.
        /// </summary>
        public int GetEmployeeCodeByUserId(int? securityUserCode)
        {
            return DapperDataLayer.Query<int?>(ConnectionString,
                "SELECT TOP 1 [EmployeeCode] FROM [dbo].[SecurityUser] WHERE [SecurityUserCode] = @SecurityUserCode",
                new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } }).FirstOrDefault() ?? 0;
        }

        /// <summary>
        /// The employee of a user account, with that account as UserId, or null.
        /// </summary>
        public EmployeeModel GetEmployeeTargetByUser(int securityUserCode)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT TOP 1 " + EmployeeColumns + " FROM [dbo].[SecurityUser] u LEFT JOIN [dbo].[Employees] e ON e.[EmployeeCode] = u.[EmployeeCode] " +
                "WHERE u.[SecurityUserCode] = @SecurityUserCode",
                new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The approver of a track step for an employee: the step's own user when the step names
        /// one, the employee for the employee's step, otherwise the user of that user type who is
        /// given the employee's section (or newSectionCode when set). Null when nobody holds it.
        /// </summary>
        public EmployeeModel GetEmployeeByUserType(int employeeCode, int userTypeId, int? userId = null, string newSectionCode = "", string hirarchyCode = "")
        {
            if (userId.GetValueOrDefault() > 0)
                return GetEmployeeTargetByUser(userId.Value);
            if (userTypeId == EmployeeUserType)
                return GetById(employeeCode);

            var sectionCode = !string.IsNullOrEmpty(newSectionCode)
                ? newSectionCode
                : DapperDataLayer.Query<string>(ConnectionString, "SELECT [SectionCode] FROM [dbo].[Employees] WHERE [EmployeeCode] = @EmployeeCode",
                    new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
            return GetEmployeeTypeBySection(sectionCode, userTypeId, null);
        }

        /// <summary>
        /// GetEmployeeByUserType for callers that name the user type first: the user's employee when
        /// userId is set, else the holder of the user type for the employee.
        /// </summary>
        public EmployeeModel GetEmployeeByUserType(int userType, int? userId = null, int? employeeCode = null)
        {
            return GetEmployeeByUserType(employeeCode.GetValueOrDefault(), userType, userId);
        }

        /// <summary>
        /// The employee with their user account (GetById); null when not found.
        /// </summary>
        public EmployeeModel GetEmpMiniInfo(int? employeeCode)
        {
            return GetById(employeeCode.GetValueOrDefault());
        }

        /// <summary>
        /// The employee's basic salary, 0 when none is recorded.
        /// </summary>
        public double GetEmployeeBasicSalary(int employeeCode)
        {
            return DapperDataLayer.Query<double?>(ConnectionString,
                "SELECT [BasicSalary] FROM [dbo].[Employees] WHERE [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault() ?? 0;
        }

        /// <summary>
        /// The user account of an employee, null when they have none.
        /// </summary>
        public int? GetUserIdByEmployeeCode(int? employeeCode)
        {
            return DapperDataLayer.Query<int?>(ConnectionString,
                "SELECT TOP 1 [SecurityUserCode] FROM [dbo].[SecurityUser] WHERE [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The employees holding any of the positions. The country of the client is taken for
        /// callers that pass it; the data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetEmployeesByPositions(List<string> positionCodes, string country = null)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[PositionCode] IN @PositionCodes",
                new Dictionary<string, object> { { "PositionCodes", positionCodes ?? new List<string>() } }).ToList();
        }

        /// <summary>
        /// The employees of the sections, narrowed to the positions and levels when any are given.
        /// The country of the client is taken for callers that pass it; the data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetEmployeesByPositionsAndLevel(List<string> sectionCodes, List<string> positionCodes, List<byte> levelCodes, string country = null)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[SectionCode] IN @SectionCodes" +
                (positionCodes?.Count > 0 ? " AND e.[PositionCode] IN @PositionCodes" : "") +
                (levelCodes?.Count > 0 ? " AND e.[LevelCode] IN @LevelCodes" : "") +
                " ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "SectionCodes", sectionCodes ?? new List<string>() },
                    { "PositionCodes", positionCodes ?? new List<string>() },
                    { "LevelCodes", levelCodes ?? new List<byte>() }
                }).ToList();
        }

        /// <summary>
        /// The employees with these codes.
        /// </summary>
        public List<EmployeeModel> GetByIdz(List<int> employeeCodes)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[EmployeeCode] IN @EmployeeCodes",
                new Dictionary<string, object> { { "EmployeeCodes", employeeCodes ?? new List<int>() } }).ToList();
        }

        /// <summary>
        /// The employees with these codes (their names among the rest), as GetByIdz.
        /// </summary>
        public List<EmployeeModel> GetEmployeeNameByIdz(List<int> employeeCodes)
        {
            return GetByIdz(employeeCodes);
        }

        /// <summary>
        /// The employees with these codes, with their location and Hijri hiring date.
        /// </summary>
        public List<EmployeeModel> GetEmployeesByEmpCodesList(List<int> employeeCodes)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + ", e.[LocationCode], e.[HiringDateHijri] FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[EmployeeCode] IN @EmployeeCodes",
                new Dictionary<string, object> { { "EmployeeCodes", employeeCodes ?? new List<int>() } }).ToList();
        }

        /// <summary>
        /// The employees of the location a measure can be set for: those in any of the divisions,
        /// departments, sections, positions and levels given; a list that is empty or not given
        /// does not narrow. The country is taken for callers that pass it; the data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetEmployeesForMeasureSetting(byte? locationCode, string country, List<string> divisionCodes, List<string> departmentCodes,
            List<string> sectionCodes, List<string> positionCodes, List<byte> levelCodes)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[LocationCode] = @LocationCode" +
                (divisionCodes?.Count > 0 ? " AND e.[DivisionCode] IN @DivisionCodes" : "") +
                (departmentCodes?.Count > 0 ? " AND e.[DepartmentCode] IN @DepartmentCodes" : "") +
                (sectionCodes?.Count > 0 ? " AND e.[SectionCode] IN @SectionCodes" : "") +
                (positionCodes?.Count > 0 ? " AND e.[PositionCode] IN @PositionCodes" : "") +
                (levelCodes?.Count > 0 ? " AND e.[LevelCode] IN @LevelCodes" : "") +
                " ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "LocationCode", locationCode },
                    { "DivisionCodes", divisionCodes ?? new List<string>() },
                    { "DepartmentCodes", departmentCodes ?? new List<string>() },
                    { "SectionCodes", sectionCodes ?? new List<string>() },
                    { "PositionCodes", positionCodes ?? new List<string>() },
                    { "LevelCodes", levelCodes ?? new List<byte>() }
                }).ToList();
        }

        /// <summary>
        /// The employees of the location in the division.
        /// </summary>
        public List<EmployeeModel> GetEmployeesByDivisionCode(byte? locationCode, string divisionCode)
        {
            return GetEmployeesOfLocationBy("DivisionCode", locationCode, divisionCode);
        }

        /// <summary>
        /// The employees of the location in the department.
        /// </summary>
        public List<EmployeeModel> GetEmployeesByDepartmentCode(byte? locationCode, string departmentCode)
        {
            return GetEmployeesOfLocationBy("DepartmentCode", locationCode, departmentCode);
        }

        /// <summary>
        /// The employees of the location in the section.
        /// </summary>
        public List<EmployeeModel> GetEmployeesBySection(byte? locationCode, string sectionCode)
        {
            return GetEmployeesOfLocationBy("SectionCode", locationCode, sectionCode);
        }

        /// <summary>
        /// The employees matching every filter of the search that is set (division, department,
        /// section, employee code).
        /// </summary>
        public List<EmployeeModel> GetEmployeesFilteres(EmployeeSearchModel search)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE (@DivisionCode IS NULL OR e.[DivisionCode] = @DivisionCode) AND (@DepartmentCode IS NULL OR e.[DepartmentCode] = @DepartmentCode) " +
                "AND (@SectionCode IS NULL OR e.[SectionCode] = @SectionCode) AND (@EmployeeCode IS NULL OR e.[EmployeeCode] = @EmployeeCode)",
                new Dictionary<string, object>
                {
                    { "DivisionCode", search.SrchDivisionCode }, { "DepartmentCode", search.SrchDepartmentCode },
                    { "SectionCode", search.SrchSectionCode }, { "EmployeeCode", search.EmpCode }
                }).ToList();
        }

        /// <summary>
        /// The employee with the division, department and section they sit in, or null.
        /// </summary>
        public EmployeeModel GetHirarchyEmployeeInfo(int employeeCode)
        {
            return GetById(employeeCode);
        }

        /// <summary>
        /// The employees of the division, department and section of the search (each when set), of its
        /// location, within the sections and employees the user may see (when given); with
        /// ActiveOnly, only those in service.
        /// </summary>
        public List<EmployeeModel> GetEmployeesByHierarchy(EmployeeSearch search)
        {
            var sql = "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE (@DivisionCode IS NULL OR e.[DivisionCode] = @DivisionCode) AND (@DepartmentCode IS NULL OR e.[DepartmentCode] = @DepartmentCode) " +
                "AND (@SectionCode IS NULL OR e.[SectionCode] = @SectionCode) AND (@EmployeeCode IS NULL OR e.[EmployeeCode] = @EmployeeCode) " +
                "AND (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode)";
            var parameters = new Dictionary<string, object>
            {
                { "DivisionCode", search.SrchDivisionCode }, { "DepartmentCode", search.SrchDepartmentCode },
                { "SectionCode", search.SrchSectionCode }, { "EmployeeCode", search.EmpCode }, { "LocationCode", search.LocationCode }
            };
            if (search.ActiveOnly)
            {
                sql += " AND e.[Active] = 1";
            }
            if (search.SectionCode != null)
            {
                sql += " AND e.[SectionCode] IN @SectionCodes";
                parameters.Add("SectionCodes", search.SectionCode);
            }
            if (search.UserEmployees != null)
            {
                sql += " AND e.[EmployeeCode] IN @UserEmployees";
                parameters.Add("UserEmployees", search.UserEmployees);
            }
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString, sql, parameters).ToList();
        }

        /// <summary>
        /// The cost center code of the employee, or null.
        /// </summary>
        public string GetEmployeeCostCenter(int employeeCode)
        {
            return DapperDataLayer.Query<string>(ConnectionString, "SELECT [CostCenter] FROM [dbo].[Employees] WHERE [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The name of the cost center in the user's language, or null.
        /// </summary>
        public string GetEmployeeCostCenterName(string costCenter)
        {
            return DapperDataLayer.Query<string>(ConnectionString, "SELECT " + NameColumn("c") + " FROM [dbo].[CostCenter] c WHERE c.[CostCenter1] = @CostCenter",
                new Dictionary<string, object> { { "CostCenter", costCenter } }).FirstOrDefault();
        }

        /// <summary>
        /// The employees of the location whose column (DivisionCode, DepartmentCode or SectionCode) holds the code.
        /// </summary>
        private List<EmployeeModel> GetEmployeesOfLocationBy(string column, byte? locationCode, string code)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[LocationCode] = @LocationCode AND e.[" + column + "] = @Code",
                new Dictionary<string, object> { { "LocationCode", locationCode }, { "Code", code } }).ToList();
        }

        /// <summary>
        /// The active employees of the location in these sections (none without sections). The
        /// country is taken for callers that pass it; the data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetEmployeesBySectionList(byte? locationCode, List<string> sectionCodes, string country)
        {
            if (sectionCodes == null || sectionCodes.Count == 0)
            {
                return new List<EmployeeModel>();
            }
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[LocationCode] = @LocationCode AND e.[Active] = 1 AND e.[SectionCode] IN @SectionCodes ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object> { { "LocationCode", locationCode }, { "SectionCodes", sectionCodes } }).ToList();
        }

        /// <summary>
        /// The active employees of the location, of every location when none is given. The country is
        /// taken for callers that pass it; the data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetEmployeesByLocation(byte? locationCode, string country)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[Active] = 1 AND (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode) ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object> { { "LocationCode", locationCode } }).ToList();
        }

        /// <summary>
        /// The active employees of the locations given. The country is taken for callers that pass it;
        /// the data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetEmployeesByLocations(List<byte?> locationCodes, string country)
        {
            var locations = (locationCodes ?? new List<byte?>()).Where(p => p.HasValue).Select(p => (int)p.Value).Distinct().ToList();
            if (locations.Count == 0)
            {
                return new List<EmployeeModel>();
            }
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[Active] = 1 AND e.[LocationCode] IN @LocationCodes ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object> { { "LocationCodes", locations } }).ToList();
        }

        /// <summary>
        /// The name of the employee's picture folder (EmployeeGuide), or null when it has none.
        /// </summary>
        public string GetEmployeeGuideByEmpCode(int employeeCode)
        {
            return DapperDataLayer.Query<string>(ConnectionString, "SELECT [EmployeeGuide] FROM [dbo].[Employees] WHERE [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The active employees of the locations given (else of the user's location) that are in
        /// any of the divisions, departments, sections, positions and levels given; a list that is
        /// empty or not given does not narrow. The country is taken for callers that pass it; the
        /// data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetEmployeesList(byte? userLocationCode, List<byte?> locationCodes, List<string> divisionCodes, List<string> departmentCodes,
            List<string> sectionCodes, List<string> positionCodes, List<byte?> levelCodes, string country)
        {
            var locations = locationCodes?.Where(p => p.HasValue).Select(p => (int)p.Value).ToList() ?? new List<int>();
            if (locations.Count == 0 && userLocationCode.HasValue)
            {
                locations.Add(userLocationCode.Value);
            }
            var levels = levelCodes?.Where(p => p.HasValue).Select(p => (int)p.Value).ToList() ?? new List<int>();
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + ", e.[GeneralTypeCode] FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[Active] = 1" +
                (locations.Count > 0 ? " AND e.[LocationCode] IN @LocationCodes" : "") +
                (divisionCodes?.Count > 0 ? " AND e.[DivisionCode] IN @DivisionCodes" : "") +
                (departmentCodes?.Count > 0 ? " AND e.[DepartmentCode] IN @DepartmentCodes" : "") +
                (sectionCodes?.Count > 0 ? " AND e.[SectionCode] IN @SectionCodes" : "") +
                (positionCodes?.Count > 0 ? " AND e.[PositionCode] IN @PositionCodes" : "") +
                (levels.Count > 0 ? " AND e.[LevelCode] IN @LevelCodes" : "") +
                " ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "LocationCodes", locations },
                    { "DivisionCodes", divisionCodes ?? new List<string>() },
                    { "DepartmentCodes", departmentCodes ?? new List<string>() },
                    { "SectionCodes", sectionCodes ?? new List<string>() },
                    { "PositionCodes", positionCodes ?? new List<string>() },
                    { "LevelCodes", levels }
                }).ToList();
        }

        /// <summary>
        /// The general types (table GeneralType) of these codes.
        /// </summary>
        public List<Models.Payroll.GeneralTypeModel> GetGeneralTypeByCode(List<int> generalTypeCodes)
        {
            if (generalTypeCodes == null || generalTypeCodes.Count == 0)
            {
                return new List<Models.Payroll.GeneralTypeModel>();
            }
            return DapperDataLayer.Query<Models.Payroll.GeneralTypeModel>(ConnectionString,
                "SELECT [GeneralTypeCode], [Name], [Arabic_Name] FROM [dbo].[GeneralType] WHERE [GeneralTypeCode] IN @GeneralTypeCodes",
                new Dictionary<string, object> { { "GeneralTypeCodes", generalTypeCodes } }).ToList();
        }

        /// <summary>
        /// The employees the search asks for: of its location, division, department and section
        /// (SrchSectionCode, or any of SectionCode), of its employee or its users' employees, in
        /// service only with ActiveOnly. The country is taken for callers that pass it; the data
        /// read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetAll(EmployeeSearch search = null)
        {
            search = search ?? new EmployeeSearch();
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + ", e.[LocationCode] FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode)" +
                (search.ActiveOnly ? " AND e.[Active] = 1" : "") +
                (search.EmpCode.HasValue ? " AND e.[EmployeeCode] = @EmpCode" : "") +
                (!string.IsNullOrEmpty(search.SrchDivisionCode) ? " AND e.[DivisionCode] = @DivisionCode" : "") +
                (!string.IsNullOrEmpty(search.SrchDepartmentCode) ? " AND e.[DepartmentCode] = @DepartmentCode" : "") +
                (!string.IsNullOrEmpty(search.SrchSectionCode) ? " AND e.[SectionCode] = @SectionCode" : "") +
                (search.SectionCode?.Count > 0 ? " AND e.[SectionCode] IN @SectionCodes" : "") +
                (search.UserEmployees?.Count > 0 ? " AND e.[EmployeeCode] IN @UserEmployees" : "") +
                " ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "LocationCode", (int?)search.LocationCode },
                    { "EmpCode", search.EmpCode },
                    { "DivisionCode", search.SrchDivisionCode },
                    { "DepartmentCode", search.SrchDepartmentCode },
                    { "SectionCode", search.SrchSectionCode },
                    { "SectionCodes", search.SectionCode ?? new List<string>() },
                    { "UserEmployees", search.UserEmployees ?? new List<int>() }
                }).ToList();
        }

        /// <summary>
        /// The employees of the search (GetAll); the country is taken for callers that pass it, the
        /// data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetEmployees(EmployeeSearch search, string country)
        {
            return GetAll(search);
        }

        /// <summary>
        /// The end of the employee's contract as "yyyy/MM/dd"; null without one.
        /// </summary>
        public string GetEmployeesContractExpireDate(int employeeCode)
        {
            var date = DapperDataLayer.Query<DateTime?>(ConnectionString,
                "SELECT TOP 1 [ContractExpireDate] FROM [dbo].[Employees] WHERE [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
            return date?.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The employee as the employee screen shows them: GetEmployeeInfo with the hiring and
        /// contract dates, cost center and short names; null when not found.
        /// </summary>
        public EmployeeModel GetDetails(int employeeCode)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT TOP 1 " + EmployeeColumns + ", e.[HiringDateHijri], e.[ContractDate], e.[ContractExpireDate], e.[CostCenter], e.[Mobile], e.[ShortName], e.[ShortNameAr], " +
                "d.[Name] AS [DepartmentName], d.[Arabic_Name] AS [DepartmentNameAr], s.[Name] AS [SectionName], s.[Arabic_Name] AS [SectionNameAr], " +
                "p.[Name] AS [PositionName], p.[Arabic_Name] AS [PositionNameAr] " +
                "FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "LEFT JOIN [dbo].[Sections] s ON s.[SectionCode] = e.[SectionCode] " +
                "LEFT JOIN [dbo].[Departments] d ON d.[DepartmentCode] = e.[DepartmentCode] " +
                "LEFT JOIN [dbo].[Positions] p ON p.[PositionCode] = e.[PositionCode] " +
                "WHERE e.[EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// Sets the short names of the employee; OperationResult holds the rows written.
        /// </summary>
        public void UpdateEmployee(EmployeeUpdateModel model)
        {
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "UPDATE [dbo].[Employees] SET [ShortName] = @ShortName, [ShortNameAr] = @ShortNameAr WHERE [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "ShortName", model.ShortName }, { "ShortNameAr", model.ShortNameAr }, { "EmployeeCode", model.EmployeeCode } });
        }

        /// <summary>
        /// The active employees of the location (of every location when none is given) whose code or
        /// either name holds the filter. The country is taken for callers that pass it; the data read
        /// do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetEmployeesByFilter(byte? locationCode, string country, string filter)
        {
            return GetEmployeesBySecEmpAndFilter(null, locationCode, country, filter);
        }

        /// <summary>
        /// GetEmployeesByFilter narrowed to the employees the user may see, when the list is given.
        /// </summary>
        public List<EmployeeModel> GetEmployeesBySecEmpAndFilter(List<int> userEmployees, byte? locationCode, string country, string filter)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[Active] = 1 AND (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode)" +
                (userEmployees != null ? " AND e.[EmployeeCode] IN @UserEmployees" : "") +
                (!string.IsNullOrEmpty(filter)
                    ? " AND (CAST(e.[EmployeeCode] AS nvarchar(20)) LIKE @Filter OR e.[Name] LIKE @Filter OR e.[Arabic_Name] LIKE @Filter)"
                    : "") +
                " ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "LocationCode", (int?)locationCode }, { "UserEmployees", userEmployees ?? new List<int>() }, { "Filter", "%" + filter + "%" }
                }).ToList();
        }

        /// <summary>
        /// The active employees of the location that the user may see.
        /// </summary>
        public List<EmployeeModel> GetEmployeesBySecEmp(List<int> userEmployees, byte? locationCode, string country)
        {
            return GetEmployeesBySecEmpAndFilter(userEmployees ?? new List<int>(), locationCode, country, null);
        }

        /// <summary>
        /// The active employees of the departments of the search, of its location or the user's
        /// locations, and of the user's employees when given.
        /// </summary>
        public List<EmployeeModel> GetEmployeesByDepartments(EmployeeSearch search)
        {
            var departments = search.DepartmentCode ?? new List<string>();
            var locations = (search.SrchUserLocations ?? new List<byte>()).Select(p => (int)p).ToList();
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + ", e.[LocationCode] FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[DepartmentCode] IN @DepartmentCodes" +
                (search.ActiveOnly ? " AND e.[Active] = 1" : "") +
                (locations.Count > 0 ? " AND (e.[LocationCode] = @LocationCode OR e.[LocationCode] IN @LocationCodes)" : " AND (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode)") +
                (search.UserEmployees?.Count > 0 ? " AND e.[EmployeeCode] IN @UserEmployees" : "") +
                " ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "DepartmentCodes", departments }, { "LocationCode", (int?)search.LocationCode }, { "LocationCodes", locations },
                    { "UserEmployees", search.UserEmployees ?? new List<int>() }
                }).ToList();
        }

        /// <summary>
        /// The employee of the search and the employees of its sections (of its location), with the
        /// code before the names for WithCode(s).
        /// </summary>
        public List<EmployeeModel> GetEmployeeAndSectionEmployees(EmployeeSearch search, DropDownTextKinds kind)
        {
            var employees = DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[EmployeeCode] = @EmpCode OR (e.[SectionCode] IN @SectionCodes AND (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode)" +
                (search.ActiveOnly ? " AND e.[Active] = 1" : "") + ") ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "EmpCode", search.EmpCode }, { "SectionCodes", search.SectionCode ?? new List<string>() }, { "LocationCode", (int?)search.LocationCode }
                }).ToList();
            if (kind == DropDownTextKinds.WithCode || kind == DropDownTextKinds.WithCodes)
            {
                foreach (var employee in employees)
                {
                    employee.Name = employee.EmployeeCode + " - " + employee.Name;
                    employee.Arabic_Name = employee.EmployeeCode + " - " + employee.Arabic_Name;
                }
            }
            return employees;
        }

        /// <summary>
        /// The employees the user may see (all, when no list is given) whose code or either name holds
        /// the filter, of every location.
        /// </summary>
        public List<EmployeeModel> GetAllFilter(List<int> userEmployees, string filter)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + ", e.[LocationCode] FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE (CAST(e.[EmployeeCode] AS nvarchar(20)) LIKE @Filter OR e.[Name] LIKE @Filter OR e.[Arabic_Name] LIKE @Filter)" +
                (userEmployees != null ? " AND e.[EmployeeCode] IN @UserEmployees" : "") + " ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object> { { "Filter", "%" + filter + "%" }, { "UserEmployees", userEmployees ?? new List<int>() } }).ToList();
        }

        /// <summary>
        /// The employees of the location in the section (in any of the user's sections when none is
        /// given, SecurityUserSection) whose code or either name holds the filter.
        /// </summary>
        public List<EmployeeModel> GetEmployeesBySectionAndFilter(byte? locationCode, string sectionCode, int securityUserCode, string filter)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode) " +
                (string.IsNullOrEmpty(sectionCode)
                    ? "AND e.[SectionCode] IN (SELECT s.[SectionCode] FROM [dbo].[SecurityUserSection] s WHERE s.[SecurityUserCode] = @SecurityUserCode) "
                    : "AND e.[SectionCode] = @SectionCode ") +
                "AND (CAST(e.[EmployeeCode] AS nvarchar(20)) LIKE @Filter OR e.[Name] LIKE @Filter OR e.[Arabic_Name] LIKE @Filter) ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "LocationCode", (int?)locationCode }, { "SectionCode", sectionCode }, { "SecurityUserCode", securityUserCode }, { "Filter", "%" + filter + "%" }
                }).ToList();
        }

        /// <summary>
        /// The department code of the employee, or null when there is no such employee.
        /// </summary>
        public string GetDepartmentCodeEmpCode(int employeeCode)
        {
            return DapperDataLayer.Query<string>(ConnectionString, "SELECT [DepartmentCode] FROM [dbo].[Employees] WHERE [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// A page of the employees of the user's sections (SecurityUserSection) that the search asks for:
        /// of its location, department, section, employee, level and position, in service only with
        /// ActiveOnly; a quick search matches the code or either name. With their attendance working hours.
        /// </summary>
        public PagingResult<EmployeeModel> GetAllEmployeesBySecUser(EmployeeSearch search, int securityUserCode, PagingRequest pagingRequest)
        {
            var employees = DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + ", e.[AttendWorkingHours] FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[SectionCode] IN (SELECT s.[SectionCode] FROM [dbo].[SecurityUserSection] s WHERE s.[SecurityUserCode] = @SecurityUserCode) " +
                "AND (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode)" +
                (search.ActiveOnly ? " AND e.[Active] = 1" : "") +
                " AND (@EmpCode IS NULL OR e.[EmployeeCode] = @EmpCode) AND (@DepartmentCode IS NULL OR e.[DepartmentCode] = @DepartmentCode)" +
                " AND (@SectionCode IS NULL OR e.[SectionCode] = @SectionCode) AND (@LevelCode IS NULL OR e.[LevelCode] = @LevelCode)" +
                " AND (@PositionCode IS NULL OR e.[PositionCode] = @PositionCode)" +
                (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch)
                    ? " AND (CAST(e.[EmployeeCode] AS nvarchar(20)) LIKE @QuickSearch OR e.[Name] LIKE @QuickSearch OR e.[Arabic_Name] LIKE @QuickSearch)"
                    : "") +
                " ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "SecurityUserCode", securityUserCode },
                    { "LocationCode", (int?)search.LocationCode },
                    { "EmpCode", search.EmpCode },
                    { "DepartmentCode", string.IsNullOrEmpty(search.SrchDepartmentCode) ? null : search.SrchDepartmentCode },
                    { "SectionCode", string.IsNullOrEmpty(search.SrchSectionCode) ? null : search.SrchSectionCode },
                    { "LevelCode", search.SrchLevelCode },
                    { "PositionCode", string.IsNullOrEmpty(search.SrcPositionCode) ? null : search.SrcPositionCode },
                    { "QuickSearch", "%" + search.SrchQuickSearch + "%" }
                });
            return employees.AsQueryable().ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// Sets the attendance working hours of each employee of the list; returns the rows written.
        /// </summary>
        public int UpdateAttendWorkingHours(List<EmployeeModel> employees)
        {
            int rows = 0;
            foreach (var employee in employees ?? new List<EmployeeModel>())
            {
                rows += DapperDataLayer.Execute(ConnectionString,
                    "UPDATE [dbo].[Employees] SET [AttendWorkingHours] = @AttendWorkingHours WHERE [EmployeeCode] = @EmployeeCode",
                    new Dictionary<string, object> { { "AttendWorkingHours", employee.AttendWorkingHours }, { "EmployeeCode", employee.EmployeeCode } });
            }
            OperationResult = rows;
            return rows;
        }

        /// <summary>
        /// Of these employees, those whose picture folder has no guide name yet (EmployeeGuide).
        /// </summary>
        public List<int> GetEmployeesCode(List<int> employeeCodes)
        {
            if (employeeCodes == null || employeeCodes.Count == 0)
            {
                return new List<int>();
            }
            return DapperDataLayer.Query<int>(ConnectionString,
                "SELECT [EmployeeCode] FROM [dbo].[Employees] WHERE [EmployeeCode] IN @EmployeeCodes AND [EmployeeGuide] IS NULL",
                new Dictionary<string, object> { { "EmployeeCodes", employeeCodes } }).ToList();
        }

        /// <summary>
        /// Of these employees, the men (Sex 1).
        /// </summary>
        public List<int> GetMalesEmployeesCode(List<int> employeeCodes)
        {
            if (employeeCodes == null || employeeCodes.Count == 0)
            {
                return new List<int>();
            }
            return DapperDataLayer.Query<int>(ConnectionString,
                "SELECT [EmployeeCode] FROM [dbo].[Employees] WHERE [EmployeeCode] IN @EmployeeCodes AND [Sex] = 1",
                new Dictionary<string, object> { { "EmployeeCodes", employeeCodes } }).ToList();
        }

        /// <summary>
        /// The section code of the employee (as GetEmployeeSectionCode).
        /// </summary>
        public string GetSectionCodeEmpCode(int employeeCode)
        {
            return GetEmployeeSectionCode(employeeCode);
        }

        /// <summary>
        /// Of the employees given, the active ones other than the evaluator: an evaluator the
        /// evaluation type allows evaluates them all. The country is taken for callers that pass
        /// it; the data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetAllowedEvaluateForEvaluation(List<int> employeeCodes, string country, int evaluatorCode)
        {
            if (employeeCodes == null || employeeCodes.Count == 0)
            {
                return new List<EmployeeModel>();
            }
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[EmployeeCode] IN @EmployeeCodes AND e.[EmployeeCode] <> @EvaluatorCode AND e.[Active] = 1 ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object> { { "EmployeeCodes", employeeCodes }, { "EvaluatorCode", evaluatorCode } }).ToList();
        }

        /// <summary>
        /// Of the employees given, the department managers (Departments.ManagerCode) other than the
        /// evaluator. The country is taken for callers that pass it; the data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetDepartmentMangerForEvaluation(List<int> employeeCodes, int evaluatorCode, string country)
        {
            if (employeeCodes == null || employeeCodes.Count == 0)
            {
                return new List<EmployeeModel>();
            }
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[EmployeeCode] IN @EmployeeCodes AND e.[EmployeeCode] <> @EvaluatorCode " +
                "AND EXISTS (SELECT 1 FROM [dbo].[Departments] d WHERE d.[ManagerCode] = e.[EmployeeCode]) ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object> { { "EmployeeCodes", employeeCodes }, { "EvaluatorCode", evaluatorCode } }).ToList();
        }

        /// <summary>
        /// Of the employees given, those a holder of the level sees: of that level or a lower one
        /// (a higher LevelCode, levels numbered from the top), every level without one; of the
        /// section and department when given. The country is taken for callers that pass it; the
        /// data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetAllowedEvaluateByLevelCode(List<int> employeeCodes, string country, int? levelCode, string sectionCode = null, string departmentCode = null)
        {
            if (employeeCodes == null || employeeCodes.Count == 0)
            {
                return new List<EmployeeModel>();
            }
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[EmployeeCode] IN @EmployeeCodes AND (@LevelCode IS NULL OR e.[LevelCode] >= @LevelCode) " +
                "AND (@SectionCode IS NULL OR e.[SectionCode] = @SectionCode) AND (@DepartmentCode IS NULL OR e.[DepartmentCode] = @DepartmentCode) ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "EmployeeCodes", employeeCodes },
                    { "LevelCode", levelCode },
                    { "SectionCode", string.IsNullOrEmpty(sectionCode) ? null : sectionCode },
                    { "DepartmentCode", string.IsNullOrEmpty(departmentCode) ? null : departmentCode }
                }).ToList();
        }

        /// <summary>
        /// True when the employee manages a department (Departments.ManagerCode).
        /// </summary>
        public bool IsDepartmentManager(int employeeCode)
        {
            return DapperDataLayer.Query<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[Departments] WHERE [ManagerCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault() > 0;
        }

        /// <summary>
        /// Of the employees given, those the evaluator evaluates in an evaluation category of this
        /// type (Appraisal.CategoryType): 1 the employees they manage (as direct manager, or as
        /// manager of the employee's department or section), 2 their own managers, 3 the colleagues
        /// of their department (activeDepartment when given), 4 the employees of the related
        /// sections; another type none. activeDepartment and activeSection, when given, stand for
        /// the evaluator's own department and section. The country is taken for callers that pass
        /// it; the data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetTargetEmployeeForEvaluation(List<int> employeeCodes, int categoryTypeCode, int evaluatorCode,
            List<string> relatedSections, string country, string activeDepartment = null, string activeSection = null)
        {
            if (employeeCodes == null || employeeCodes.Count == 0)
            {
                return new List<EmployeeModel>();
            }
            string condition;
            switch (categoryTypeCode)
            {
                case 1:
                    condition = "(x.[ManagerCode] = @EvaluatorCode OR d.[ManagerCode] = @EvaluatorCode OR s.[ManagerCode] = @EvaluatorCode)";
                    break;
                case 2:
                    condition = "(e.[EmployeeCode] IN (SELECT ex.[ManagerCode] FROM [dbo].[EmployeesExtend] ex WHERE ex.[EmployeeExtendCode] = @EvaluatorCode) " +
                                "OR e.[EmployeeCode] IN (SELECT dd.[ManagerCode] FROM [dbo].[Departments] dd WHERE dd.[DepartmentCode] = ISNULL(@ActiveDepartment, (SELECT ee.[DepartmentCode] FROM [dbo].[Employees] ee WHERE ee.[EmployeeCode] = @EvaluatorCode))) " +
                                "OR e.[EmployeeCode] IN (SELECT ss.[ManagerCode] FROM [dbo].[Sections] ss WHERE ss.[SectionCode] = ISNULL(@ActiveSection, (SELECT ee.[SectionCode] FROM [dbo].[Employees] ee WHERE ee.[EmployeeCode] = @EvaluatorCode))))";
                    break;
                case 3:
                    condition = "e.[EmployeeCode] <> @EvaluatorCode AND e.[DepartmentCode] = ISNULL(@ActiveDepartment, (SELECT ee.[DepartmentCode] FROM [dbo].[Employees] ee WHERE ee.[EmployeeCode] = @EvaluatorCode))";
                    break;
                case 4:
                    if (relatedSections == null || relatedSections.Count == 0)
                    {
                        return new List<EmployeeModel>();
                    }
                    condition = "e.[EmployeeCode] <> @EvaluatorCode AND e.[SectionCode] IN @RelatedSections";
                    break;
                default:
                    return new List<EmployeeModel>();
            }
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "LEFT JOIN [dbo].[EmployeesExtend] x ON x.[EmployeeExtendCode] = e.[EmployeeCode] " +
                "LEFT JOIN [dbo].[Departments] d ON d.[DepartmentCode] = e.[DepartmentCode] " +
                "LEFT JOIN [dbo].[Sections] s ON s.[SectionCode] = e.[SectionCode] " +
                "WHERE e.[EmployeeCode] IN @EmployeeCodes AND " + condition + " ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "EmployeeCodes", employeeCodes },
                    { "EvaluatorCode", evaluatorCode },
                    { "ActiveDepartment", string.IsNullOrEmpty(activeDepartment) ? null : activeDepartment },
                    { "ActiveSection", string.IsNullOrEmpty(activeSection) ? null : activeSection },
                    { "RelatedSections", relatedSections ?? new List<string>() }
                }).ToList();
        }

        /// <summary>
        /// True when the employee has an active user account marked as HR.
        /// </summary>
        public bool IsHrManger(int employeeCode)
        {
            return DapperDataLayer.Query<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[SecurityUser] WHERE [EmployeeCode] = @EmployeeCode AND [IsHr] = 1 AND [IsActive] = 1",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault() > 0;
        }

        /// <summary>
        /// The section code of the employee, or null when there is no such employee.
        /// </summary>
        public string GetEmployeeSectionCode(int employeeCode)
        {
            return DapperDataLayer.Query<string>(ConnectionString, "SELECT [SectionCode] FROM [dbo].[Employees] WHERE [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The user of the user type who is given the section (or the step's own user when the
        /// step names one), with their employee, or null.
        /// </summary>
        public EmployeeModel GetEmployeeTypeBySection(string sectionCode, int userTypeId, int? userId)
        {
            if (userId.GetValueOrDefault() > 0)
                return GetEmployeeTargetByUser(userId.Value);

            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT TOP 1 " + EmployeeColumns + " FROM [dbo].[SecurityUser] u " +
                "INNER JOIN [dbo].[SecurityUserSection] s ON s.[SecurityUserCode] = u.[SecurityUserCode] " +
                "LEFT JOIN [dbo].[Employees] e ON e.[EmployeeCode] = u.[EmployeeCode] " +
                "WHERE u.[UserTypeCode] = @UserTypeCode AND s.[SectionCode] = @SectionCode ORDER BY u.[SecurityUserCode]",
                new Dictionary<string, object> { { "UserTypeCode", userTypeId }, { "SectionCode", sectionCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The employee's position, hiring dates and nationality (names in the user's language); an
        /// empty model when not found.
        /// </summary>
        public EmployeeModel GetEmpInfoBasedOnNationality(int employeeCode)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT TOP 1 e.[EmployeeCode], e.[HiringDate], e.[HiringDateHijri], " + NameColumn("p") + " AS [PositionName], " + NameColumn("n") + " AS [NationalityName] " +
                "FROM [dbo].[Employees] e LEFT JOIN [dbo].[Positions] p ON p.[PositionCode] = e.[PositionCode] " +
                "LEFT JOIN [dbo].[Nationality] n ON n.[NationalityCode] = e.[NationalityCode] WHERE e.[EmployeeCode] = @EmployeeCode",
                Employee(employeeCode)).FirstOrDefault() ?? new EmployeeModel();
        }

        /// <summary>
        /// The NationalityType of the employee's nationality (see NationalityType); 0 when the employee
        /// or the nationality is not found.
        /// </summary>
        public int GetNationalityTypeForEmp(int employeeCode)
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT ISNULL(MAX(n.[NationalityType]), 0) FROM [dbo].[Employees] e " +
                "INNER JOIN [dbo].[Nationality] n ON n.[NationalityCode] = e.[NationalityCode] WHERE e.[EmployeeCode] = @EmployeeCode",
                Employee(employeeCode));
        }

        /// <summary>
        /// True when the user may see the employee's data: the employee is the user's own, or one of
        /// the user's employees (userEmployees) when withUserEmployees. The country is taken for
        /// callers that pass it; the data read do not depend on it.
        /// </summary>
        public bool CheckEmployeePrivilageRequest(int securityUserCode, int employeeCode, List<int> userEmployees, string country, bool withUserEmployees)
        {
            if (withUserEmployees && userEmployees != null && userEmployees.Contains(employeeCode))
            {
                return true;
            }
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[SecurityUser] WHERE [SecurityUserCode] = @SecurityUserCode AND [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "SecurityUserCode", securityUserCode }, { "EmployeeCode", employeeCode } }) > 0;
        }

        private const string EmployeeLookupColumns =
            "e.[EmployeeCode], e.[Name], e.[Arabic_Name], e.[Sex], e.[EmployeeGuide], ISNULL(e.[LocationCode], 0) AS [LocationCode], e.[DivisionCode], e.[DepartmentCode], " +
            "e.[SectionCode], e.[ResignationDate], e.[Active], e.[HRStatusCode] AS [HrstatusCode]";

        /// <summary>
        /// The employee as a one-item list for the employee drop-downs; empty when not found.
        /// </summary>
        public List<EmployeeLookupModel> GetCurrentEmployees(int employeeCode)
        {
            return DapperDataLayer.Query<EmployeeLookupModel>(ConnectionString,
                "SELECT " + EmployeeLookupColumns + " FROM [dbo].[Employees] e WHERE e.[EmployeeCode] = @EmployeeCode",
                Employee(employeeCode)).ToList();
        }

        /// <summary>
        /// The employee of the user with the user account, as a one-item list; empty when the user
        /// has no employee.
        /// </summary>
        public List<EmployeeModel> GetCurrentUser(int securityUserCode)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + " FROM [dbo].[SecurityUser] u INNER JOIN [dbo].[Employees] e ON e.[EmployeeCode] = u.[EmployeeCode] " +
                "WHERE u.[SecurityUserCode] = @SecurityUserCode",
                new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } }).ToList();
        }

        /// <summary>
        /// The employee's unit at the level the guarantor is taken from (WFGuarantor): the division
        /// (56), the department (57) or the section (58); null at another level or for no employee.
        /// </summary>
        public string GetEmpInfoByWFGuarantor(int? employeeCode, byte guarantorWho)
        {
            string column = guarantorWho == 56 ? "DivisionCode" : guarantorWho == 57 ? "DepartmentCode" : guarantorWho == 58 ? "SectionCode" : null;
            if (column == null || !employeeCode.HasValue)
            {
                return null;
            }
            return DapperDataLayer.Query<string>(ConnectionString,
                "SELECT [" + column + "] FROM [dbo].[Employees] WHERE [EmployeeCode] = @EmployeeCode",
                Employee(employeeCode.Value)).FirstOrDefault();
        }

        /// <summary>
        /// The locations of the employee's user (SecurityUserLocation) with the given location.
        /// </summary>
        public List<byte> GetEmpLocations(int employeeCode, byte locationCode)
        {
            return DapperDataLayer.Query<byte>(ConnectionString,
                "SELECT l.[LocationCode] FROM [dbo].[SecurityUserLocation] l INNER JOIN [dbo].[SecurityUser] u ON u.[SecurityUserCode] = l.[SecurityUserCode] " +
                "WHERE u.[EmployeeCode] = @EmployeeCode",
                Employee(employeeCode)).Union(new[] { locationCode }).ToList();
        }

        /// <summary>
        /// The employees who may stand guarantor for the search's employee (EmpCode): the other
        /// active employees of any of its divisions, departments or sections (all when none is
        /// given), of its location, or of its locations (SrchUserLocations) with isAdminForMultiLocation.
        /// The country is taken for callers that pass it; the data read do not depend on it.
        /// </summary>
        public List<EmployeeModel> GetEmployeesGuarantor(EmployeeSearch search, string country, bool isAdminForMultiLocation)
        {
            var divisions = search.DivisionCode ?? new List<string>();
            var departments = search.DepartmentCode ?? new List<string>();
            var sections = search.SectionCode ?? new List<string>();
            bool anyUnit = divisions.Count > 0 || departments.Count > 0 || sections.Count > 0;
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT " + EmployeeColumns + ", e.[LocationCode] FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "WHERE e.[Active] = 1 AND (@EmpCode IS NULL OR e.[EmployeeCode] <> @EmpCode) " +
                (isAdminForMultiLocation ? "AND e.[LocationCode] IN @Locations " : "AND (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode) ") +
                (anyUnit ? "AND (e.[DivisionCode] IN @Divisions OR e.[DepartmentCode] IN @Departments OR e.[SectionCode] IN @Sections) " : "") +
                "ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "EmpCode", search.EmpCode }, { "LocationCode", (int?)search.LocationCode },
                    { "Locations", (search.SrchUserLocations ?? new List<byte>()).Select(p => (int)p).DefaultIfEmpty(-1).ToList() },
                    { "Divisions", divisions.DefaultIfEmpty(string.Empty).ToList() }, { "Departments", departments.DefaultIfEmpty(string.Empty).ToList() },
                    { "Sections", sections.DefaultIfEmpty(string.Empty).ToList() }
                }).ToList();
        }

        /// <summary>
        /// The employees of the search (GetAll).
        /// </summary>
        public List<EmployeeModel> GetEmployeesBySection(EmployeeSearch search)
        {
            return GetAll(search);
        }

        /// <summary>
        /// The employees of the section at every location.
        /// </summary>
        public List<EmployeeModel> GetEmployeesBySectionCode(string sectionCode)
        {
            return GetEmployeesBySection(null, sectionCode);
        }

        /// <summary>
        /// The employees of the search (GetAll) for the drop-downs, each marked isFinancial when the
        /// user has the full option on them (UserEmployeesFullOption). The country is taken for
        /// callers that pass it; the data read do not depend on it.
        /// </summary>
        public List<EmployeeLookupModel> GetEmployeesBySearch(EmployeeSearch search, string country)
        {
            var fullOption = search.UserEmployeesFullOption ?? new List<int>();
            return GetAll(search).Select(p => new EmployeeLookupModel
            {
                EmployeeCode = p.EmployeeCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name,
                LocationCode = p.LocationCode.GetValueOrDefault(),
                DivisionCode = p.DivisionCode,
                DepartmentCode = p.DepartmentCode,
                SectionCode = p.SectionCode,
                Active = p.Active,
                isFinancial = fullOption.Contains(p.EmployeeCode)
            }).ToList();
        }

        /// <summary>
        /// The active employees of the search's location whose users hold one of the user's
        /// authorities of the administrative communications (SecurityUserAuthority, not deleted),
        /// whose code or either name holds the filter.
        /// </summary>
        public List<EmployeeModel> GetEmpsFilterForAdminCommByAuthourtyPriv(EmployeeSearch search, int securityUserCode, string filter)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT DISTINCT " + EmployeeColumns + " FROM [dbo].[Employees] e INNER JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
                "INNER JOIN [dbo].[SecurityUserAuthority] a ON a.[SecurityUserCode] = u.[SecurityUserCode] AND a.[IsDeleted] = 0 " +
                "WHERE e.[Active] = 1 AND (@LocationCode IS NULL OR e.[LocationCode] = @LocationCode) " +
                "AND a.[AuthorityCode] IN (SELECT m.[AuthorityCode] FROM [dbo].[SecurityUserAuthority] m WHERE m.[SecurityUserCode] = @SecurityUserCode AND m.[IsDeleted] = 0) " +
                "AND (@Filter = '' OR CAST(e.[EmployeeCode] AS varchar(20)) LIKE @Like OR e.[Name] LIKE @Like OR e.[Arabic_Name] LIKE @Like) ORDER BY e.[EmployeeCode]",
                new Dictionary<string, object>
                {
                    { "LocationCode", (int?)search.LocationCode }, { "SecurityUserCode", securityUserCode },
                    { "Filter", filter ?? string.Empty }, { "Like", "%" + filter + "%" }
                }).ToList();
        }

        /// <summary>
        /// The entitlement bands of the salary (Basis with SystemEffect 1), by code.
        /// </summary>
        public List<LookupModel> GetAllBandSalary()
        {
            return GetBands("[SystemEffect] = 1", null);
        }

        /// <summary>
        /// Every band of the salary (Basis), by code.
        /// </summary>
        public List<LookupModel> GetAllBandSalaryWithoutFilter()
        {
            return GetBands(null, null);
        }

        /// <summary>
        /// The deduction bands of the salary (Basis with SystemEffect -1), by code.
        /// </summary>
        public List<LookupModel> GetAllDeductionsBandSalary()
        {
            return GetBands("[SystemEffect] = -1", null);
        }

        /// <summary>
        /// The entitlement bands of the salary other than those listed, for the budget.
        /// </summary>
        public List<LookupModel> GetBandSalaryForBudget(List<int> excludedBandCodes)
        {
            return GetBands("[SystemEffect] = 1", excludedBandCodes);
        }

        private List<LookupModel> GetBands(string where, List<int> excludedBandCodes)
        {
            bool exclude = excludedBandCodes != null && excludedBandCodes.Count > 0;
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                "SELECT [BandCode] AS [LookupCode], " + NameColumn("b") + " AS [LookupName], b.[Arabic_Name] AS [LookupNameAr] FROM [dbo].[Basis] b WHERE 1 = 1" +
                (where == null ? "" : " AND " + where) + (exclude ? " AND [BandCode] NOT IN @Excluded" : "") + " ORDER BY [BandCode]",
                new Dictionary<string, object> { { "Excluded", excludedBandCodes ?? new List<int>() } }).ToList();
        }

        /// <summary>
        /// True when the day is a day off in the employee's time schedule.
        /// </summary>
        public bool CheckDayOffByTimeSchedule(int employeeCode, DateTime date)
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[TimeSheet] WHERE [EmployeeCode] = @EmployeeCode AND CAST([TimeSheetDate] AS date) = @Day AND [IsDayOff] = 1",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "Day", date.Date } }) > 0;
        }

        /// <summary>
        /// The employee's punch in and out on the day and the minutes between them, from the attendance table of the
        /// period that holds the day (periods start on startDay of the month; 1: the calendar month).
        /// </summary>
        public EmployeeWorkMinuteDto GetEmployeeWorkMinutes(int employeeCode, DateTime date, int startDay)
        {
            var day = GetAttendanceDay(employeeCode, date, startDay);
            var result = new EmployeeWorkMinuteDto { AcTimeIn = day?.AcTimeIn, AcTimeOut = day?.AcTimeOut };
            if (TimeSpan.TryParse(result.AcTimeIn, out TimeSpan timeIn) && TimeSpan.TryParse(result.AcTimeOut, out TimeSpan timeOut))
            {
                result.WorkMinutes = (timeOut - timeIn).TotalMinutes;
            }
            return result;
        }

        /// <summary>
        /// True when the employee's attendance marks the day as a day off (periods as in GetEmployeeWorkMinutes).
        /// </summary>
        public bool CheckDayOffAttendance(int employeeCode, DateTime date, int startDay)
        {
            var day = GetAttendanceDay(employeeCode, date, startDay);
            return day != null && day.DayOff;
        }

        /// <summary>
        /// The name of the shift the employee works (the shift of the employee's section), or null. The section's
        /// shift holds on every day, so the day and the period's start day do not change it.
        /// </summary>
        public string GetEmployeeShiftType(int employeeCode, DateTime date, int startDay)
        {
            return DapperDataLayer.Query<string>(ConnectionString,
                "SELECT TOP 1 " + NameColumn("s") + " FROM [dbo].[ShiftsType] s INNER JOIN [dbo].[ShiftSection] ss ON ss.[ShiftCode] = s.[ShiftCode] " +
                "INNER JOIN [dbo].[Employees] e ON e.[SectionCode] = ss.[SectionCode] WHERE e.[EmployeeCode] = @EmployeeCode",
                Employee(employeeCode)).FirstOrDefault();
        }

        /// <summary>
        /// The overtime the employee's attendance shows on the day: from the end of the section's shift to the punch
        /// out (empty, with 0 minutes, when the day has no punch out after the shift's end), with the shift and the
        /// punch in (periods as in GetEmployeeWorkMinutes).
        /// </summary>
        public EmployeeOverTimeAttandace GetEmployeeOverTimeMinutes(int employeeCode, DateTime? date, int startDay)
        {
            var result = DapperDataLayer.Query<EmployeeOverTimeAttandace>(ConnectionString,
                "SELECT TOP 1 s.[ShiftCode], s.[ShiftTimeFrom], s.[ShiftTimeTo], s.[ShifFlexible], s.[WorkingHours] AS [ShiftWorkingHours], s.[IgnoreMinutesBeforeTimeIn] FROM [dbo].[ShiftsType] s INNER JOIN [dbo].[ShiftSection] ss ON ss.[ShiftCode] = s.[ShiftCode] " +
                "INNER JOIN [dbo].[Employees] e ON e.[SectionCode] = ss.[SectionCode] WHERE e.[EmployeeCode] = @EmployeeCode",
                Employee(employeeCode)).FirstOrDefault() ?? new EmployeeOverTimeAttandace();
            var day = GetAttendanceDay(employeeCode, date.GetValueOrDefault(), startDay);
            result.AcTimeIn = day?.AcTimeIn;
            if (TimeSpan.TryParse(day?.AcTimeIn, out TimeSpan timeIn) && TimeSpan.TryParse(day?.AcTimeOut, out TimeSpan dayOut))
                result.WorkMinutes = (dayOut - timeIn).TotalMinutes;
            if (TimeSpan.TryParse(result.ShiftTimeTo, out TimeSpan shiftEnd) && TimeSpan.TryParse(day?.AcTimeOut, out TimeSpan timeOut) && timeOut > shiftEnd)
            {
                result.overTimeFrom = shiftEnd.ToString(@"hh\:mm");
                result.overTimeTo = timeOut.ToString(@"hh\:mm");
                result.overMinutes = (timeOut - shiftEnd).TotalMinutes;
            }
            return result;
        }

        private EmployeeAttendanceModel GetAttendanceDay(int employeeCode, DateTime date, int startDay)
        {
            var period = date.Day > startDay && startDay != 1 ? date.AddMonths(1) : date;
            return GetAttendance(employeeCode, period.Year, period.Month, date.Date, date.Date).FirstOrDefault();
        }

        /// <summary>
        /// True when the day falls in a public holiday.
        /// </summary>
        public bool CheckHoliday(DateTime date)
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[Holidays] WHERE @Day BETWEEN CAST([FromDate] AS date) AND CAST([ToDate] AS date)",
                new Dictionary<string, object> { { "Day", date.Date } }) > 0;
        }

        /// <summary>
        /// The employee of the user account (GetEmployeeTargetByUser).
        /// </summary>
        public EmployeeModel GetEmployeeByUserId(int userId)
        {
            return GetEmployeeTargetByUser(userId);
        }

        /// <summary>
        /// The week days (1 Saturday .. 7 Friday) that are days off in the employee's time schedule.
        /// </summary>
        public List<int> GetDayoffForEmp(int employeeCode)
        {
            return DapperDataLayer.Query<DateTime>(ConnectionString,
                    "SELECT [TimeSheetDate] FROM [dbo].[TimeSheet] WHERE [EmployeeCode] = @EmployeeCode AND [IsDayOff] = 1",
                    new Dictionary<string, object> { { "EmployeeCode", employeeCode } })
                .Select(p => ((int)p.DayOfWeek + 1) % 7 + 1).Distinct().ToList();
        }

        /// <summary>
        /// The days from fromDate to toDate that the employee's time schedule marks as days off.
        /// </summary>
        public int? GetEmpDayOffCount(DateTime fromDate, DateTime toDate, int employeeCode)
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(DISTINCT CAST([TimeSheetDate] AS date)) FROM [dbo].[TimeSheet] WHERE [EmployeeCode] = @EmployeeCode AND [IsDayOff] = 1 " +
                "AND CAST([TimeSheetDate] AS date) BETWEEN @FromDate AND @ToDate",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "FromDate", fromDate.Date }, { "ToDate", toDate.Date } });
        }

        /// <summary>
        /// The days from fromDate to toDate that fall in a public holiday (GetHolidaysForVacation; holidays are the
        /// same for every employee).
        /// </summary>
        public int? GetEmpHolidayCount(DateTime fromDate, DateTime toDate, int employeeCode)
        {
            return GetHolidaysForVacation(fromDate, toDate).Count;
        }

        /// <summary>
        /// Every employee with their section and cost center (the employees an upload file may name).
        /// </summary>
        public List<EmployeeModel> GetEmpDataLst()
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT e.[EmployeeCode], e.[Name], e.[Arabic_Name], e.[SectionCode], e.[CostCenter] FROM [dbo].[Employees] e",
                new Dictionary<string, object>()).ToList();
        }

        /// <summary>
        /// The employee of the user account with the names GetEmployeeName gives, or null.
        /// </summary>
        public EmployeeModel GetEmployeeNameByUserCode(int userCode)
        {
            var employeeCode = DapperDataLayer.Query<int?>(ConnectionString,
                "SELECT TOP 1 [EmployeeCode] FROM [dbo].[SecurityUser] WHERE [SecurityUserCode] = @SecurityUserCode",
                new Dictionary<string, object> { { "SecurityUserCode", userCode } }).FirstOrDefault();
            return employeeCode.HasValue ? GetEmployeeName(employeeCode.Value) : null;
        }

        /// <summary>
        /// The days from fromDate to toDate that fall in a public holiday.
        /// </summary>
        public List<DateTime> GetHolidaysForVacation(DateTime fromDate, DateTime toDate)
        {
            var holidays = new List<DateTime>();
            for (var day = fromDate.Date; day <= toDate.Date; day = day.AddDays(1))
            {
                if (CheckHoliday(day))
                    holidays.Add(day);
            }
            return holidays;
        }

        /// <summary>
        /// The days from fromDate to toDate that are a day off in the employee's time schedule or a public holiday.
        /// </summary>
        public int? GetDayOffandHolidayCount(DateTime fromDate, DateTime toDate, int employeeCode)
        {
            int count = 0;
            for (var day = fromDate.Date; day <= toDate.Date; day = day.AddDays(1))
            {
                if (CheckDayOffByTimeSchedule(employeeCode, day) || CheckHoliday(day))
                    count++;
            }
            return count;
        }
            #region The employee's profile

        private static Dictionary<string, object> Employee(int employeeCode)
        {
            return new Dictionary<string, object> { { "EmployeeCode", employeeCode } };
        }

        private string NameColumn(string alias)
        {
            return LanguageId == Languages.Arabic ? alias + ".[Arabic_Name]" : alias + ".[Name]";
        }

        /// <summary>
        /// The employee for the contract tab of the profile.
        /// </summary>
        public MyProfileModel GetMyContract(int employeeCode)
        {
            return GetProfile(employeeCode);
        }

        /// <summary>
        /// The employee for the social insurance tab of the profile.
        /// </summary>
        public MyProfileModel GetSocialInsurance(int employeeCode)
        {
            return GetProfile(employeeCode);
        }

        /// <summary>
        /// The employee for the medical insurance and attendance tabs of the profile.
        /// </summary>
        public MyProfileModel GetMedicalInsurance(int employeeCode)
        {
            return GetProfile(employeeCode);
        }

        private MyProfileModel GetProfile(int employeeCode)
        {
            return DapperDataLayer.Query<MyProfileModel>(ConnectionString,
                "SELECT TOP 1 e.[EmployeeCode] AS [EmpCode], e.[Sex] FROM [dbo].[Employees] e WHERE e.[EmployeeCode] = @EmployeeCode",
                Employee(employeeCode)).FirstOrDefault() ?? new MyProfileModel { EmpCode = employeeCode };
        }

        /// <summary>
        /// The employee's current health insurance card, or null.
        /// </summary>
        public HealthCardModel GetEmployeeHealthCard(int employeeCode)
        {
            return DapperDataLayer.Query<HealthCardModel>(ConnectionString,
                "SELECT TOP 1 [EmployeeCode], [CardNumber], [InsuranceCompany], [InsuranceClass], [StartDate], [ExpireDate] " +
                "FROM [dbo].[HealthInsuranceCard] WHERE [EmployeeCode] = @EmployeeCode ORDER BY [ExpireDate] DESC",
                Employee(employeeCode)).FirstOrDefault();
        }

        /// <summary>
        /// The employee's comprehensive health insurance, or null.
        /// </summary>
        public ComprehensiveHealthInsuranceModel GetComprehensiveHealthInsuranceData(int employeeCode)
        {
            return DapperDataLayer.Query<ComprehensiveHealthInsuranceModel>(ConnectionString,
                "SELECT TOP 1 [EmployeeCode], [PolicyNumber], [InsuranceCompany], [InsuranceClass], [MaximumCover], [CoveredRelativesCount], [StartDate], [EndDate] " +
                "FROM [dbo].[ComprehensiveHealthInsurance] WHERE [EmployeeCode] = @EmployeeCode ORDER BY [StartDate] DESC",
                Employee(employeeCode)).FirstOrDefault();
        }

        /// <summary>
        /// The employee's contracts; with alwaysSubs only the sub-contracts, else all of them.
        /// </summary>
        public List<EmployeesSubContractsView> GetAllEmployeesSubContractsView(int employeeCode, bool alwaysSubs)
        {
            return DapperDataLayer.Query<EmployeesSubContractsView>(ConnectionString,
                "SELECT c.[EmployeeCode], c.[ContractCode], " + NameColumn("t") + " AS [ContractName], c.[StartDate], c.[EndDate], c.[IsSubContract] " +
                "FROM [dbo].[Contract] c LEFT JOIN [dbo].[CentralContract] t ON t.[ContractCode] = c.[ContractCode] " +
                "WHERE c.[EmployeeCode] = @EmployeeCode AND (@AlwaysSubs = 0 OR c.[IsSubContract] = 1) ORDER BY c.[StartDate] DESC",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "AlwaysSubs", alwaysSubs } }).ToList();
        }

        /// <summary>
        /// The employee's promotions, newest first; the salaries only when withSalaries (the
        /// viewer is the employee or has the employee with full option).
        /// </summary>
        public List<EmployeesPromotionsView> GetEmployeesPromotionView(int employeeCode, bool withSalaries)
        {
            var promotions = DapperDataLayer.Query<EmployeesPromotionsView>(ConnectionString,
                "SELECT p.[EmployeeCode], p.[PromotionDate], " + NameColumn("op") + " AS [OldPosition], " + NameColumn("np") + " AS [NewPosition], " +
                NameColumn("ol") + " AS [OldLevel], " + NameColumn("nl") + " AS [NewLevel], p.[OldSalary], p.[NewSalary] " +
                "FROM [dbo].[Promotions] p LEFT JOIN [dbo].[Positions] op ON op.[PositionCode] = p.[OldPositionCode] " +
                "LEFT JOIN [dbo].[Positions] np ON np.[PositionCode] = p.[NewPositionCode] " +
                "LEFT JOIN [dbo].[Levels] ol ON ol.[LevelCode] = p.[OldLevelCode] LEFT JOIN [dbo].[Levels] nl ON nl.[LevelCode] = p.[NewLevelCode] " +
                "WHERE p.[EmployeeCode] = @EmployeeCode ORDER BY p.[PromotionDate] DESC",
                Employee(employeeCode)).ToList();
            if (!withSalaries)
            {
                promotions.ForEach(p => { p.OldSalary = null; p.NewSalary = null; });
            }
            return promotions;
        }

        public List<EmployeesQualificationsView> GetEmployeesQualificationView(int employeeCode)
        {
            return DapperDataLayer.Query<EmployeesQualificationsView>(ConnectionString,
                "SELECT ee.[EmployeeCode], " + NameColumn("q") + " AS [QualificationName], ee.[Specialization], ee.[University], ee.[GraduationYear], ee.[Grade] " +
                "FROM [dbo].[EmployeeEducation] ee INNER JOIN [dbo].[Qualifications] q ON q.[QualificationCode] = ee.[QualificationCode] " +
                "WHERE ee.[EmployeeCode] = @EmployeeCode ORDER BY ee.[GraduationYear] DESC",
                Employee(employeeCode)).ToList();
        }

        /// <summary>
        /// The employee's approved time permissions, of one type and one year when given.
        /// </summary>
        public List<EmployeesPermissionsView> GetEmployeesPermissions(int employeeCode, byte? timePermissionTypeCode, int? year)
        {
            return DapperDataLayer.Query<EmployeesPermissionsView>(ConnectionString,
                "SELECT p.[EmployeeCode], p.[TimePermissionCode], " + NameColumn("t") + " AS [PermissionTypeName], p.[PermissionDate], p.[FromTime], p.[ToTime], p.[PYear], p.[Period] " +
                "FROM [dbo].[TimePermissions] p LEFT JOIN [dbo].[TimePermissionsTypes] t ON t.[TimePermissionCode] = p.[TimePermissionCode] " +
                "WHERE p.[EmployeeCode] = @EmployeeCode AND p.[Approved2] = 1 " +
                "AND (@TimePermissionCode IS NULL OR p.[TimePermissionCode] = @TimePermissionCode) AND (@PYear IS NULL OR p.[PYear] = @PYear) " +
                "ORDER BY p.[PermissionDate] DESC",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "TimePermissionCode", (int?)timePermissionTypeCode }, { "PYear", year } }).ToList();
        }

        /// <summary>
        /// The items of the employee's salary that count in the total (Basis.OutofTotal = 0).
        /// </summary>
        public List<SalaryItemModel> GetEmployeeSalaryDetails(int employeeCode)
        {
            return DapperDataLayer.Query<SalaryItemModel>(ConnectionString,
                "SELECT sd.[BandCode], sd.[Amount] AS [ItemValue] FROM [dbo].[Salary_Details] sd " +
                "INNER JOIN [dbo].[Basis] b ON b.[BandCode] = sd.[BandCode] WHERE sd.[EmployeeCode] = @EmployeeCode AND b.[OutofTotal] = 0",
                Employee(employeeCode)).ToList();
        }

        /// <summary>
        /// The salary details of the employee; empty when no employee is given.
        /// </summary>
        public List<SalaryItemModel> GetEmployeeSalaryDetails(int? employeeCode)
        {
            return employeeCode.HasValue ? GetEmployeeSalaryDetails(employeeCode.Value) : new List<SalaryItemModel>();
        }

        /// <summary>
        /// The salary details of every employee (Salary_Details), bands out of the total left out.
        /// </summary>
        public List<SalaryItemModel> GetAllSalaryDetails()
        {
            return DapperDataLayer.Query<SalaryItemModel>(ConnectionString,
                "SELECT sd.[EmployeeCode], sd.[BandCode], sd.[Amount] AS [ItemValue] FROM [dbo].[Salary_Details] sd " +
                "INNER JOIN [dbo].[Basis] b ON b.[BandCode] = sd.[BandCode] WHERE b.[OutofTotal] = 0",
                new Dictionary<string, object>()).ToList();
        }

        /// <summary>
        /// The employee's vacation balances of the year (VacationDue), or null.
        /// </summary>
        public VacationDueModel GetEmployeeBalanceCheck(int employeeCode, int? year)
        {
            return DapperDataLayer.Query<VacationDueModel>(ConnectionString,
                "SELECT TOP 1 * FROM [dbo].[VacationDue] WHERE [EmployeeCode] = @EmployeeCode AND [PYear] = @PYear",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "PYear", year } }).FirstOrDefault();
        }

        /// <summary>
        /// The employee's fingerprint punches between the two dates.
        /// </summary>
        public List<TimeCheckInOutPureDataModel> GetEmployeeAttendancePureData(int employeeCode, DateTime fromDate, DateTime toDate)
        {
            return DapperDataLayer.Query<TimeCheckInOutPureDataModel>(ConnectionString,
                "SELECT [EmployeeCode], [AddBy], [MDT], [MyDate], [AddDate] FROM [dbo].[TimeCheckInOut] " +
                "WHERE [EmployeeCode] = @EmployeeCode AND CAST([MyDate] AS date) BETWEEN @FromDate AND @ToDate ORDER BY [MDT]",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "FromDate", fromDate.Date }, { "ToDate", toDate.Date } }).ToList();
        }

        /// <summary>
        /// The employee's medical care records, of one medical type when given.
        /// </summary>
        public List<MedicalCareModel> GetMedicalCareData(int employeeCode, int? medicalTypeCode)
        {
            return DapperDataLayer.Query<MedicalCareModel>(ConnectionString,
                "SELECT m.[EmployeeCode], m.[MedicalTypeCode], " + NameColumn("t") + " AS [MedicalTypeName], m.[MedicalDate], m.[Hospital], m.[Amount], m.[Notes] " +
                "FROM [dbo].[MedicalCare] m LEFT JOIN [dbo].[MedicalTypes] t ON t.[MedicalTypeCode] = m.[MedicalTypeCode] " +
                "WHERE m.[EmployeeCode] = @EmployeeCode AND (@MedicalTypeCode IS NULL OR m.[MedicalTypeCode] = @MedicalTypeCode) ORDER BY m.[MedicalDate] DESC",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "MedicalTypeCode", medicalTypeCode } }).ToList();
        }

        public List<LookupModel> GetMedicalTypes()
        {
            return DapperDataLayer.Query<LookupModel>(ConnectionString,
                "SELECT [MedicalTypeCode] AS [LookupCode], [Name] AS [LookupName], [Arabic_Name] AS [LookupNameAr] FROM [dbo].[MedicalTypes] ORDER BY [MedicalTypeCode]").ToList();
        }

        /// <summary>
        /// Whether the pay slip of the month and calculation has been published (a NotifPaySlip
        /// exists), so that employees may see it; hasSent tells whether its mails went out.
        /// </summary>
        public bool CheckSendedNotificationForSalary(int year, int month, byte calculateNo, out bool hasSent)
        {
            var slips = DapperDataLayer.Query<bool>(ConnectionString,
                "SELECT CAST(CASE WHEN EXISTS (SELECT 1 FROM [dbo].[NotifPaySlipDetail] d WHERE d.[NotifPaySlipCode] = n.[NotifPaySlipCode] AND d.[IsSent] = 1) THEN 1 ELSE 0 END AS bit) " +
                "FROM [dbo].[NotifPaySlip] n WHERE n.[PYear] = @PYear AND n.[Period] = @Period AND n.[CalculateNumber] = @CalculateNumber",
                new Dictionary<string, object> { { "PYear", year }, { "Period", month }, { "CalculateNumber", (int)calculateNo } }).ToList();
            hasSent = slips.Any(p => p);
            return slips.Count > 0;
        }

        /// <summary>
        /// The salary items of the employee's calculated salary of the month (the year's
        /// ResultDetails table); only the items that affect the net when onlyEffect; amounts
        /// rounded to whole numbers when roundToInteger.
        /// </summary>
        public List<SalaryItemDetailModel> GetEmpSalaryDetails(int employeeCode, int year, int month, byte calculateNo, bool onlyEffect, bool roundToInteger)
        {
            var items = DapperDataLayer.Query<SalaryItemDetailModel>(ConnectionString,
                "SELECT r.[BandCode], " + NameColumn("b") + " AS [BandName], r.[Amount], b.[IsDeduction] " +
                "FROM [dbo].[ResultDetails" + year.ToString("0000") + "] r INNER JOIN [dbo].[Basis] b ON b.[BandCode] = r.[BandCode] " +
                "WHERE r.[EmployeeCode] = @EmployeeCode AND r.[Period] = @Period AND r.[CalculateNumber] = @CalculateNumber " +
                "AND (@OnlyEffect = 0 OR b.[EffectOnNet] = 1) ORDER BY r.[BandCode]",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "Period", month }, { "CalculateNumber", (int)calculateNo }, { "OnlyEffect", onlyEffect } }).ToList();
            if (roundToInteger)
            {
                items.ForEach(p => p.Amount = p.Amount.HasValue ? Math.Round(p.Amount.Value) : (double?)null);
            }
            return items;
        }

        /// <summary>
        /// The employee's loans with what the payroll has deducted of each.
        /// </summary>
        public List<EmployeeInstallmentModel> GetEmpInstallments(int employeeCode)
        {
            return DapperDataLayer.Query<EmployeeInstallmentModel>(ConnectionString,
                "SELECT i.[Serial], i.[EmployeeCode], i.[LoanDate], i.[Amount], i.[InstallmentsCount], " +
                "ISNULL((SELECT SUM(d.[Amount]) FROM [dbo].[InstallmentDetails] d WHERE d.[LinkSerial] = i.[Serial] AND d.[Paid] = 1), 0) AS [PaidAmount], " +
                "i.[Amount] - ISNULL((SELECT SUM(d.[Amount]) FROM [dbo].[InstallmentDetails] d WHERE d.[LinkSerial] = i.[Serial] AND d.[Paid] = 1), 0) AS [RemainingAmount] " +
                "FROM [dbo].[Installment] i WHERE i.[EmployeeCode] = @EmployeeCode ORDER BY i.[LoanDate] DESC",
                Employee(employeeCode)).ToList();
        }

        public List<IssueRelativeModel> GetIssueRelative(int employeeCode)
        {
            return DapperDataLayer.Query<IssueRelativeModel>(ConnectionString,
                "SELECT r.[EmployeeCode], r.[RelativeName], " + NameColumn("t") + " AS [RelativeType], r.[BirthDate], r.[IdNumber], r.[IdExpireDate] " +
                "FROM [dbo].[IssueRelatives] r LEFT JOIN [dbo].[RelativeType] t ON t.[RelativeTypeCode] = r.[RelativeTypeCode] " +
                "WHERE r.[EmployeeCode] = @EmployeeCode ORDER BY r.[BirthDate]",
                Employee(employeeCode)).ToList();
        }

        /// <summary>
        /// The employee's days of the month from its attendance table (TimeAttend plus year and
        /// month), in date order; empty when the month has no table yet.
        /// </summary>
        public List<EmployeeAttendanceModel> GetEmployeeAttendance(int employeeCode, int year, int month)
        {
            return GetAttendance(employeeCode, year, month, null, null);
        }

        /// <summary>
        /// The employee's days of the attendance period that holds the date, the period starting
        /// on startDay of the month (1: the calendar month).
        /// </summary>
        public List<EmployeeAttendanceModel> GetEmployeeAttendanceForSchedule(int employeeCode, DateTime date, int startDay)
        {
            DateTime from = CommonFunctions.GetFromToDateByYearAndPeriod(date.Year, date.Month, startDay, out DateTime to);
            var days = GetAttendance(employeeCode, from.Year, from.Month, from, to);
            if (to.Month != from.Month)
            {
                days.AddRange(GetAttendance(employeeCode, to.Year, to.Month, from, to));
            }
            return EmployeeAttendanceStatus(days);
        }

        private List<EmployeeAttendanceModel> GetAttendance(int employeeCode, int year, int month, DateTime? from, DateTime? to)
        {
            string table = "[dbo].[TimeAttend" + year.ToString("0000") + month.ToString("00") + "]";
            try
            {
                return DapperDataLayer.Query<EmployeeAttendanceModel>(ConnectionString,
                    "SELECT [EmployeeCode], [MyDate], [AcTimeIn], [AcTimeOut], [VacationCode], [TimePermissionCode], [ComeLateMinutes], [OutEarlyMinutes], " +
                    "ISNULL([DayOff], 0) AS [DayOff], ISNULL([Holiday], 0) AS [Holiday] FROM " + table + " " +
                    "WHERE [EmployeeCode] = @EmployeeCode AND (@FromDate IS NULL OR CAST([MyDate] AS date) BETWEEN @FromDate AND @ToDate) ORDER BY [MyDate]",
                    new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "FromDate", from?.Date }, { "ToDate", to?.Date } }).ToList();
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // The month's table is created when its attendance is first prepared.
                return new List<EmployeeAttendanceModel>();
            }
        }

        /// <summary>
        /// Gives each day its status: a holiday, then a day off, then a vacation; a day without a
        /// punch in is an absence; a punched day with minutes late is late, else present.
        /// </summary>
        public List<EmployeeAttendanceModel> EmployeeAttendanceStatus(List<EmployeeAttendanceModel> days)
        {
            foreach (var day in days)
            {
                if (day.Holiday)
                    day.Status = AttendanceDayStatus.Holiday;
                else if (day.DayOff)
                    day.Status = AttendanceDayStatus.DayOff;
                else if (day.VacationCode.GetValueOrDefault() > 0)
                    day.Status = AttendanceDayStatus.Vacation;
                else if (string.IsNullOrEmpty(day.AcTimeIn))
                    day.Status = AttendanceDayStatus.Absent;
                else if (day.ComeLateMinutes.GetValueOrDefault() > 0)
                    day.Status = AttendanceDayStatus.Late;
                else
                    day.Status = AttendanceDayStatus.Present;
            }
            return days;
        }

        /// <summary>
        /// The month in figures: days present (late days included), late and absent, the minutes
        /// late and early, the days of each vacation type and the uses of each permission type
        /// (named after the given types; in the site's language).
        /// </summary>
        public EmployeeAttandanceProfile EmployeeAttendanceInfo(List<EmployeeAttendanceModel> days,
            List<Models.WorkFlow.VacationTypeModel> vacationTypes, List<Models.WorkFlow.TimePermissionsTypeModel> permissionTypes)
        {
            EmployeeAttendanceStatus(days);
            bool arabic = LanguageId == Languages.Arabic;
            return new EmployeeAttandanceProfile
            {
                PresentDays = days.Count(p => p.Status == AttendanceDayStatus.Present || p.Status == AttendanceDayStatus.Late),
                LateDays = days.Count(p => p.Status == AttendanceDayStatus.Late),
                AbsentDays = days.Count(p => p.Status == AttendanceDayStatus.Absent),
                LateMinutes = days.Sum(p => p.ComeLateMinutes.GetValueOrDefault()),
                EarlyMinutes = days.Sum(p => p.OutEarlyMinutes.GetValueOrDefault()),
                Vacations = days.Where(p => p.Status == AttendanceDayStatus.Vacation).GroupBy(p => (int)p.VacationCode.Value)
                    .Select(g =>
                    {
                        var type = vacationTypes?.FirstOrDefault(t => t.VacationCode == g.Key);
                        return new AttendanceCountModel { Code = g.Key, Name = type == null ? null : arabic ? type.Arabic_Name : type.Name, Count = g.Count() };
                    }).ToList(),
                Permissions = days.Where(p => p.TimePermissionCode.GetValueOrDefault() > 0).GroupBy(p => (int)p.TimePermissionCode.Value)
                    .Select(g =>
                    {
                        var type = permissionTypes?.FirstOrDefault(t => t.TimePermissionCode == g.Key);
                        return new AttendanceCountModel { Code = g.Key, Name = type == null ? null : arabic ? type.Arabic_Name : type.Name, Count = g.Count() };
                    }).ToList()
            };
        }

        /// <summary>
        /// The employee's approved vacations: of one year and one vacation type when given, or of
        /// every month (allMonths) when no year is given.
        /// </summary>
        public List<VacationLeaveTransactionModel> GetEmployeeVacationLeaveTransaction(int employeeCode, int? year = null, int? vacationCode = null, bool vAllMonths = false)
        {
            return DapperDataLayer.Query<VacationLeaveTransactionModel>(ConnectionString,
                "SELECT v.[EmployeeCode], v.[VacationCode], " + NameColumn("t") + " AS [VacationName], v.[FromDate], v.[ToDate], v.[DaysCount], v.[PYear] " +
                "FROM [dbo].[VacationTransaction] v LEFT JOIN [dbo].[VacationType] t ON t.[VacationCode] = v.[VacationCode] " +
                "WHERE v.[EmployeeCode] = @EmployeeCode AND (@AllMonths = 1 OR @PYear IS NULL OR v.[PYear] = @PYear) " +
                "AND (@VacationCode IS NULL OR v.[VacationCode] = @VacationCode) ORDER BY v.[FromDate] DESC",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "PYear", year }, { "VacationCode", vacationCode }, { "AllMonths", vAllMonths } }).ToList();
        }

        #endregion

        /// <summary>
        /// The next free employee code: one above the highest in Employees, 1 when there is none.
        /// </summary>
        public int GetNextEmployeeCode()
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString, "SELECT ISNULL(MAX([EmployeeCode]), 0) + 1 FROM [dbo].[Employees]", new Dictionary<string, object>());
        }

        /// <summary>
        /// GetEmployeeByUserType for a request whose signers follow its place in the organization
        /// (hirarchy): the user type's holder is looked for in the request's section.
        /// </summary>
        public EmployeeModel GetEmployeeByUserTypeByHirirarcyTrack(int employeeCode, int userTypeId, int? userId, Models.WorkFlow.HierarchyRequestTrackModel hirarchy)
        {
            return GetEmployeeByUserType(employeeCode, userTypeId, userId, hirarchy.SectionCode.ToString());
        }
    }
}
