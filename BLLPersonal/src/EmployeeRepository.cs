using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Personal;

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

        private const string EmployeeColumns =
            "e.[EmployeeCode], e.[Name], e.[Arabic_Name], e.[EMail], e.[Active], e.[LevelCode], e.[PositionCode], " +
            "e.[DivisionCode], e.[DepartmentCode], e.[SectionCode], e.[HiringDate], ISNULL(u.[SecurityUserCode], 0) AS [UserId], u.[UserName]";

        public EmployeeRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The employee with the user account linked to them (UserId 0 without one), or null.
        /// </summary>
        public EmployeeModel GetById(int employeeCode)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                "SELECT TOP 1 " + EmployeeColumns + " FROM [dbo].[Employees] e LEFT JOIN [dbo].[SecurityUser] u ON u.[EmployeeCode] = e.[EmployeeCode] " +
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
        /// True when the day is a day off in the employee's time schedule.
        /// </summary>
        public bool CheckDayOffByTimeSchedule(int employeeCode, DateTime date)
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[TimeSheet] WHERE [EmployeeCode] = @EmployeeCode AND CAST([TimeSheetDate] AS date) = @Day AND [IsDayOff] = 1",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode }, { "Day", date.Date } }) > 0;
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
    }
}
