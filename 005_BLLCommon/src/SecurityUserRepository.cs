using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.Base45;
using DAL.Common;
using DALTATOWebClients;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The users of a branch database. A user who signs in to several branches of the client has a
    /// row of the same user name in each branch database; UpdateUserToAllBranches keeps them alike.
    /// </summary>
    public class SecurityUserRepository : BaseRepository, IDisposable
    {
        private readonly CommonEntities _dbContext;
        private bool _disposed;

        public SecurityUserRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        /// <summary>
        /// The user with the password in plain text; throws when no user has this code.
        /// </summary>
        public SecurityUserModel GetById(int securityUserCode)
        {
            var user = _dbContext.SecurityUsers.Include(p => p.SecurityUserLocations).Single(p => p.SecurityUserCode == securityUserCode);
            var model = Mapper.Map<SecurityUser, SecurityUserModel>(user);
            model.Password = EncryptionManager.Decrypt(user.Password);
            model.SecurityUserLocations = user.SecurityUserLocations
                .Select(p => new SecurityUserLocationModel { SecurityUserCode = p.SecurityUserCode, LocationCode = p.LocationCode })
                .ToList();
            return model;
        }

        /// <summary>
        /// The active users of the employees, for the appraisal notifications.
        /// </summary>
        public List<SecurityUserModel> GetUserListByEmpCodeForNewAppraisalService(List<int> employeeCodes)
        {
            List<int?> codes = (employeeCodes ?? new List<int>()).Select(p => (int?)p).Distinct().ToList();
            return Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(
                _dbContext.SecurityUsers.Where(p => p.IsActive && codes.Contains(p.EmployeeCode)).ToList());
        }

        /// <summary>
        /// The user with this code (the password left as stored), for the appraisal notifications;
        /// null when there is none.
        /// </summary>
        public SecurityUserModel GetByIdForNewAppraisalService(int securityUserCode)
        {
            var user = _dbContext.SecurityUsers.SingleOrDefault(p => p.SecurityUserCode == securityUserCode);
            return user == null ? null : Mapper.Map<SecurityUser, SecurityUserModel>(user);
        }

        /// <summary>
        /// Every user of the branch, without the stored passwords.
        /// </summary>
        public List<SecurityUserModel> GetAll()
        {
            var users = Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(_dbContext.SecurityUsers.OrderBy(p => p.SecurityUserCode).ToList());
            users.ForEach(p => p.Password = null);
            return users;
        }

        /// <summary>
        /// The users of the search's locations (SrchLocationCodeList), narrowed by its user name, employee,
        /// group and active state, among those without an employee or whose employee is in the searching
        /// user's sections or employees; with their group's and employee's names in the user's language.
        /// </summary>
        public List<SecurityUserModel> GetAllByLocationList(SecurityUserSearch search)
        {
            List<byte> locations = search.SrchLocationCodeList ?? new List<byte>();
            List<string> sections = search.SrchUserSections ?? new List<string>();
            List<int?> employees = search.SrchUserEmployees ?? new List<int?>();
            bool arabic = LanguageId == Languages.Arabic;
            var users = _dbContext.SecurityUsers
                .Where(p => p.SecurityUserLocations.Any(l => locations.Contains(l.LocationCode))
                    && (p.EmployeeCode == null || sections.Contains(p.Employee.SectionCode) || employees.Contains(p.EmployeeCode))
                    && (string.IsNullOrEmpty(search.SrchUserName) || p.UserName.Contains(search.SrchUserName))
                    && (search.SrchEmpCode == null || p.EmployeeCode == search.SrchEmpCode)
                    && (search.SrchSecurityGroupCode == null || p.SecurityGroupCode == search.SrchSecurityGroupCode)
                    && (search.SrchIsActive == null || p.IsActive == (search.SrchIsActive == 1)))
                .OrderBy(p => p.SecurityUserCode)
                .Select(p => new SecurityUserModel
                {
                    SecurityUserCode = p.SecurityUserCode,
                    UserName = p.UserName,
                    Name = arabic ? p.Arabic_Name : p.Name,
                    EmployeeCode = p.EmployeeCode,
                    SecurityGroupCode = p.SecurityGroupCode,
                    SecurityGroupName = arabic ? p.SecurityGroup.Arabic_Name : p.SecurityGroup.Name,
                    EmployeeName = arabic ? p.Employee.Arabic_Name : p.Employee.Name,
                    IsActive = p.IsActive
                })
                .ToList();
            return users;
        }

        /// <summary>
        /// The users of the search's location (SrchLocationCode), active or not as SrchIsActive says
        /// (1 active), that have an employee: their picture, and their employee's sex and picture
        /// folder (EmployeeGuide).
        /// </summary>
        public List<SecurityUserModel> GetAllImageForUser(SecurityUserSearch search)
        {
            return DapperDataLayer.Query(ConnectionString,
                    "SELECT u.[SecurityUserCode], u.[UserName], u.[EmployeeCode], u.[UserImage], e.[Sex], e.[EmployeeGuide], e.[Name], e.[Arabic_Name] " +
                    "FROM [dbo].[SecurityUser] u INNER JOIN [dbo].[Employees] e ON e.[EmployeeCode] = u.[EmployeeCode] " +
                    "WHERE (@LocationCode IS NULL OR EXISTS (SELECT 1 FROM [dbo].[SecurityUserLocation] l WHERE l.[SecurityUserCode] = u.[SecurityUserCode] AND l.[LocationCode] = @LocationCode)) " +
                    "AND (@IsActive IS NULL OR u.[IsActive] = @IsActive) ORDER BY u.[SecurityUserCode]",
                    new Dictionary<string, object> { { "LocationCode", (int?)search.SrchLocationCode }, { "IsActive", search.SrchIsActive.HasValue ? (object)(search.SrchIsActive == 1) : null } })
                .Select(row => new SecurityUserModel
                {
                    SecurityUserCode = row.SecurityUserCode,
                    UserName = row.UserName,
                    EmployeeCode = row.EmployeeCode,
                    UserImage = row.UserImage,
                    Employee = new EmployeeLookupModel { EmployeeCode = row.EmployeeCode, Sex = row.Sex, EmployeeGuide = row.EmployeeGuide, Name = row.Name, Arabic_Name = row.Arabic_Name }
                })
                .ToList();
        }

        /// <summary>
        /// The codes of the active users of the group that work at the location.
        /// </summary>
        public List<int> GetUsersByGroup(int locationCode, int securityGroupCode)
        {
            return _dbContext.SecurityUsers
                .Where(p => p.SecurityGroupCode == securityGroupCode && p.IsActive && p.SecurityUserLocations.Any(l => l.LocationCode == locationCode))
                .Select(p => p.SecurityUserCode).ToList();
        }

        /// <summary>
        /// The active users with these codes.
        /// </summary>
        public List<SecurityUserModel> GetUsersByIds(List<int> securityUserCodes)
        {
            List<int> codes = (securityUserCodes ?? new List<int>()).Distinct().ToList();
            return Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(
                _dbContext.SecurityUsers.Where(p => p.IsActive && codes.Contains(p.SecurityUserCode)).ToList());
        }

        /// <summary>
        /// The active users of the employees.
        /// </summary>
        public List<SecurityUserModel> GetEmployeesUsers(List<int?> employeeCodes)
        {
            List<int?> codes = (employeeCodes ?? new List<int?>()).Where(p => p.HasValue).Distinct().ToList();
            return Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(
                _dbContext.SecurityUsers.Where(p => p.IsActive && codes.Contains(p.EmployeeCode)).ToList());
        }

        /// <summary>
        /// The active users of the location other than the calling user, of the group when one is given,
        /// without the stored passwords.
        /// </summary>
        public List<SecurityUserModel> FindUsersByGroup(int locationCode, int userCode, int? groupCode = null)
        {
            var users = Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(_dbContext.SecurityUsers
                .Where(p => p.IsActive && p.SecurityUserCode != userCode && (groupCode == null || p.SecurityGroupCode == groupCode)
                    && p.SecurityUserLocations.Any(l => l.LocationCode == locationCode))
                .OrderBy(p => p.SecurityUserCode).ToList());
            users.ForEach(p => p.Password = null);
            return users;
        }

        /// <summary>
        /// The employee's code and hiring date, or null when there is no such employee.
        /// </summary>
        public Models.Personal.EmployeeModel GetHiringDate(int employeeCode)
        {
            return DapperDataLayer.Query<Models.Personal.EmployeeModel>(ConnectionString,
                "SELECT [EmployeeCode], [HiringDate] FROM [dbo].[Employees] WHERE [EmployeeCode] = @EmployeeCode",
                new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).FirstOrDefault();
        }

        /// <summary>
        /// The active users marked as HR.
        /// </summary>
        public List<SecurityUserModel> GetUsersIsHr()
        {
            return Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(
                _dbContext.SecurityUsers.Where(p => p.IsActive && p.IsHr).ToList());
        }

        /// <summary>
        /// Whether the privilege is defined in this branch's privileges.
        /// </summary>
        public bool CheckPrivilageExist(int privilegeId)
        {
            return _dbContext.SecurityPrivileges.Any(p => p.ID == privilegeId);
        }

        /// <summary>
        /// The user (as GetById) with the favourite pages, for the audit of the user's settings.
        /// </summary>
        public SecurityUserModel GetSecurityUserWithFavoriteMenusById(int securityUserCode)
        {
            var model = GetById(securityUserCode);
            model.SecurityUserFavoriteMenus = _dbContext.Set<SecurityUserFavoriteMenu>()
                .Where(p => p.SecurityUserCode == securityUserCode && !p.IsMobile)
                .OrderBy(p => p.OrderNo)
                .Select(p => new SecurityUserFavoriteMenuModel { SecurityUserCode = p.SecurityUserCode, SystemMenuCode = p.SystemMenuCode, OrderNo = p.OrderNo, IsSelected = true })
                .ToList();
            return model;
        }

        /// <summary>
        /// Of the users, those who receive e-mails of the template's type: users with e-mail
        /// notifications on; for the attendance types, which users choose in their settings, only
        /// those who chose the type.
        /// </summary>
        public List<int> GetSecurityUseByEmailTemplateType(List<int?> securityUserCodes, int emailTemplateTypeCode)
        {
            List<int> codes = securityUserCodes.Where(p => p.HasValue).Select(p => p.Value).Distinct().ToList();
            if (codes.Count == 0)
            {
                return new List<int>();
            }
            return DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT u.[SecurityUserCode] FROM [dbo].[SecurityUser] u " +
                    "WHERE u.[SecurityUserCode] IN @SecurityUserCodes AND u.[RecieveEmailNotifications] = 1 " +
                    "AND (NOT EXISTS (SELECT 1 FROM [dbo].[EmailTemplateType] t WHERE t.[EmailTemplateTypeCode] = @EmailTemplateTypeCode AND t.[AppModuleCode] = @AttendanceModule) " +
                    "OR EXISTS (SELECT 1 FROM [dbo].[SecurityUserEmailNotification] n WHERE n.[SecurityUserCode] = u.[SecurityUserCode] AND n.[EmailTemplateTypeCode] = @EmailTemplateTypeCode))",
                    new Dictionary<string, object>
                    {
                        { "SecurityUserCodes", codes },
                        { "EmailTemplateTypeCode", emailTemplateTypeCode },
                        { "AttendanceModule", (int)SystemModules.Attendance }
                    })
                .ToList();
        }

        /// <summary>
        /// The user's code when the user receives e-mails of the template's type; 0 otherwise.
        /// </summary>
        public int GetSecurityUseByEmailTemplateType(int securityUserCode, int emailTemplateTypeCode)
        {
            return GetSecurityUseByEmailTemplateType(new List<int?> { securityUserCode }, emailTemplateTypeCode).FirstOrDefault();
        }

        public bool? GetSex(int employeeCode)
        {
            return _dbContext.Employees.Where(p => p.EmployeeCode == employeeCode).Select(p => p.Sex).FirstOrDefault();
        }

        /// <summary>
        /// Writes the user's password, names, e-mail and state to the user of the same name in the
        /// client's other branch databases (the branches are read from user.AppConnectionString).
        /// Branches without that user, or that cannot be reached, are left as they are.
        /// </summary>
        public void UpdateUserToAllBranches(SecurityUserModel user, string clientCode, int branchId)
        {
            var parameters = new Dictionary<string, object>
            {
                { "UserName", user.UserName },
                { "Password", EncryptionManager.Encrypt(user.Password) },
                { "Name", user.Name },
                { "Arabic_Name", user.Arabic_Name },
                { "Email", user.Email },
                { "IsActive", user.IsActive }
            };

            foreach (var branch in new ErpClientRepository(user.AppConnectionString).GetBranchListByClientCode(clientCode)
                         .Where(p => p.BranchId != branchId))
            {
                try
                {
                    DapperDataLayer.Execute(branch.BranchAppConnection,
                        "UPDATE [dbo].[SecurityUser] SET [Password] = @Password, [Name] = @Name, [Arabic_Name] = @Arabic_Name, " +
                        "[Email] = @Email, [IsActive] = @IsActive WHERE [UserName] = @UserName",
                        parameters);
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog($"Updating user {user.UserName} on branch {branch.BranchId}: {ex}", LogInterface.LogCategory.Error, "UpdateUserToAllBranches");
                }
            }
            OperationResult = 1;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed && disposing)
            {
                _dbContext.Dispose();
            }
            _disposed = true;
        }

        /// <summary>
        /// The employee of the user, or null when the user has none.
        /// </summary>
        public int? GetEmployeeCodeByUserCode(int securityUserCode)
        {
            return _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == securityUserCode).Select(p => p.EmployeeCode).FirstOrDefault();
        }

        /// <summary>
        /// The user's signature picture (base64 text), or null.
        /// </summary>
        public string GetSignatureImageById(int securityUserCode)
        {
            return _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == securityUserCode).Select(p => p.SignaturePhoto).FirstOrDefault();
        }

        /// <summary>
        /// The user's name in the repository's language.
        /// </summary>
        public string GetSignatureUserNameById(int securityUserCode)
        {
            return LanguageId == Languages.Arabic ? GetSignatureUserNameArById(securityUserCode) : GetSignatureUserNameEnById(securityUserCode);
        }

        public string GetSignatureUserNameEnById(int securityUserCode)
        {
            return _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == securityUserCode).Select(p => p.Name).FirstOrDefault();
        }

        public string GetSignatureUserNameArById(int securityUserCode)
        {
            return _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == securityUserCode).Select(p => p.Arabic_Name).FirstOrDefault();
        }

        /// <summary>
        /// The user type of the user, or null.
        /// </summary>
        public int? GetUserTypeId(int securityUserCode)
        {
            return _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == securityUserCode).Select(p => p.UserTypeCode).FirstOrDefault();
        }

        /// <summary>
        /// The English name of the user type; throws when there is no such type.
        /// </summary>
        public string GetSignatureUserTypeNameById(int? userTypeCode)
        {
            return DapperDataLayer.Query<string>(ConnectionString, "SELECT [Name] FROM [dbo].[UserType] WHERE [UserTypeCode] = @UserTypeCode",
                new Dictionary<string, object> { { "UserTypeCode", userTypeCode } }).First();
        }

        /// <summary>
        /// The Arabic name of the user type; throws when there is no such type.
        /// </summary>
        public string GetSignatureUserTypeNameArById(int? userTypeCode)
        {
            return DapperDataLayer.Query<string>(ConnectionString, "SELECT [Arabic_Name] FROM [dbo].[UserType] WHERE [UserTypeCode] = @UserTypeCode",
                new Dictionary<string, object> { { "UserTypeCode", userTypeCode } }).First();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
