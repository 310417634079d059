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
        /// The active general users of the branch (those with a client user code, shared over the
        /// client's branches), each with the client's application connection.
        /// </summary>
        public List<SecurityUserModel> GetClientUser(string appConnectionString)
        {
            var users = Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(_dbContext.SecurityUsers.Where(p => p.IsActive && p.ClientUserCode != null).ToList());
            users.ForEach(p => { p.Password = null; p.AppConnectionString = appConnectionString; });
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
            return _dbContext.SecurityUsers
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
        /// The active user with this code as a one-item list (GetUsersByIds).
        /// </summary>
        public List<SecurityUserModel> GetCurrentUser(int securityUserCode)
        {
            return GetUsersByIds(new List<int> { securityUserCode });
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

        /// <summary>
        /// The users of the search's location (SrchLocationCode, every location when none), narrowed by
        /// its user name, employee, group and active state (1 active), without the stored passwords.
        /// </summary>
        public List<SecurityUserModel> GetAll(SecurityUserSearch search)
        {
            var users = Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(_dbContext.SecurityUsers
                .Where(p => (search.SrchLocationCode == null || p.SecurityUserLocations.Any(l => l.LocationCode == search.SrchLocationCode))
                    && (string.IsNullOrEmpty(search.SrchUserName) || p.UserName.Contains(search.SrchUserName))
                    && (search.SrchEmpCode == null || p.EmployeeCode == search.SrchEmpCode)
                    && (search.SrchSecurityGroupCode == null || p.SecurityGroupCode == search.SrchSecurityGroupCode)
                    && (search.SrchIsActive == null || p.IsActive == (search.SrchIsActive == 1)))
                .OrderBy(p => p.SecurityUserCode).ToList());
            users.ForEach(p => p.Password = null);
            return users;
        }

        /// <summary>
        /// The users of the location other than the calling user, of the group when one is given, active
        /// only when isActiveOnly; with employeeCodes, only users without an employee or whose employee
        /// is in the list. Without the stored passwords.
        /// </summary>
        public List<SecurityUserModel> FindUsersByGroup(byte? locationCode, int userCode, int? groupCode, List<int?> employeeCodes = null, bool isActiveOnly = true)
        {
            return FindUsers(locationCode, userCode, groupCode, employeeCodes, null, isActiveOnly, true);
        }

        public List<SecurityUserModel> FindUsersByGroup(byte? locationCode, int userCode, int? groupCode, bool isActiveOnly)
        {
            return FindUsersByGroup(locationCode, userCode, groupCode, null, isActiveOnly);
        }

        /// <summary>
        /// As FindUsersByGroup, active users only, whose user name or names contain the filter. The
        /// country is taken for callers that pass it; the data read do not depend on it.
        /// </summary>
        public List<SecurityUserModel> FindAllUsersActiveByGroup(int locationCode, int userCode, int? groupCode, List<int?> employeeCodes, string filter, string country)
        {
            return FindUsers((byte)locationCode, userCode, groupCode, employeeCodes, filter, true, true);
        }

        public List<SecurityUserModel> FindAllUsersActive(int locationCode, int userCode, int? groupCode, List<int?> employeeCodes, string filter, string country)
        {
            return FindAllUsersActiveByGroup(locationCode, userCode, groupCode, employeeCodes, filter, country);
        }

        /// <summary>
        /// The users, active or not, of the location (every location when none), the calling user
        /// included, narrowed as FindAllUsersActiveByGroup.
        /// </summary>
        public List<SecurityUserModel> FindAllUsersByGroup(int? locationCode, int userCode, int? groupCode, List<int?> employeeCodes, string filter)
        {
            return FindUsers((byte?)locationCode, userCode, groupCode, employeeCodes, filter, false, false);
        }

        private List<SecurityUserModel> FindUsers(byte? locationCode, int userCode, int? groupCode, List<int?> employeeCodes, string filter, bool isActiveOnly, bool withoutCaller)
        {
            bool allEmployees = employeeCodes == null;
            List<int?> employees = employeeCodes ?? new List<int?>();
            bool noFilter = string.IsNullOrWhiteSpace(filter);
            filter = noFilter ? string.Empty : filter.Trim();
            var users = Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(_dbContext.SecurityUsers
                .Where(p => (!isActiveOnly || p.IsActive) && (!withoutCaller || p.SecurityUserCode != userCode)
                    && (groupCode == null || p.SecurityGroupCode == groupCode)
                    && (locationCode == null || p.SecurityUserLocations.Any(l => l.LocationCode == locationCode))
                    && (allEmployees || p.EmployeeCode == null || employees.Contains(p.EmployeeCode))
                    && (noFilter || p.UserName.Contains(filter) || p.Name.Contains(filter) || p.Arabic_Name.Contains(filter)))
                .OrderBy(p => p.SecurityUserCode).ToList());
            users.ForEach(p => p.Password = null);
            return users;
        }

        /// <summary>
        /// The employees given to the user at the location (SecurityUserEmployee).
        /// </summary>
        public List<int> GetUserEmployees(int securityUserCode, byte locationCode)
        {
            return _dbContext.Set<SecurityUserEmployee>()
                .Where(p => p.SecurityUserCode == securityUserCode && p.LocationCode == locationCode)
                .Select(p => p.EmployeeCode).Distinct().ToList();
        }

        /// <summary>
        /// The active users of the location who interview candidates (RecruitResponsibleInterview).
        /// </summary>
        public List<SecurityUserModel> GetUsersForRecruitMent(byte? locationCode)
        {
            var users = Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(_dbContext.SecurityUsers
                .Where(p => p.IsActive && p.RecruitResponsibleInterview && p.SecurityUserLocations.Any(l => l.LocationCode == locationCode))
                .OrderBy(p => p.SecurityUserCode).ToList());
            users.ForEach(p => p.Password = null);
            return users;
        }

        /// <summary>
        /// The active users that sign in to every branch of the client (IsGeneral).
        /// </summary>
        public List<SecurityUserModel> GetGeneralUser()
        {
            var users = Mapper.Map<List<SecurityUser>, List<SecurityUserModel>>(_dbContext.SecurityUsers
                .Where(p => p.IsActive && p.IsGeneral).OrderBy(p => p.SecurityUserCode).ToList());
            users.ForEach(p => p.Password = null);
            return users;
        }

        /// <summary>
        /// The employees of these codes with their e-mail addresses.
        /// </summary>
        public List<Models.Personal.EmployeeModel> EmployeeByEmployeeCode(List<int?> employeeCodes)
        {
            List<int> codes = (employeeCodes ?? new List<int?>()).Where(p => p.HasValue).Select(p => p.Value).Distinct().ToList();
            if (codes.Count == 0)
            {
                return new List<Models.Personal.EmployeeModel>();
            }
            return DapperDataLayer.Query<Models.Personal.EmployeeModel>(ConnectionString,
                "SELECT [EmployeeCode], [Name], [Arabic_Name], [EMail] FROM [dbo].[Employees] WHERE [EmployeeCode] IN @EmployeeCodes",
                new Dictionary<string, object> { { "EmployeeCodes", codes } }).ToList();
        }

        /// <summary>
        /// Adds the user with its locations; returns its code. OperationResult is the rows written, -1
        /// when another user has the user name and -2 when the employee already has a user.
        /// </summary>
        public int Add(SecurityUserModel model)
        {
            OperationResult = CheckUnique(model);
            if (OperationResult < 0)
            {
                return 0;
            }
            var user = new SecurityUser();
            CopyToEntity(model, user);
            _dbContext.SecurityUsers.Add(user);
            OperationResult = _dbContext.SaveChanges();
            model.SecurityUserCode = user.SecurityUserCode;
            return user.SecurityUserCode;
        }

        /// <summary>
        /// Writes the user and replaces its locations; OperationResult as Add.
        /// </summary>
        public void Edit(SecurityUserModel model)
        {
            OperationResult = CheckUnique(model);
            if (OperationResult < 0)
            {
                return;
            }
            var user = _dbContext.SecurityUsers.Include(p => p.SecurityUserLocations).Single(p => p.SecurityUserCode == model.SecurityUserCode);
            _dbContext.SecurityUserLocations.RemoveRange(user.SecurityUserLocations.ToList());
            CopyToEntity(model, user);
            _dbContext.SaveChanges();
            OperationResult = 1;
        }

        private int CheckUnique(SecurityUserModel model)
        {
            int code = model.SecurityUserCode.GetValueOrDefault();
            if (_dbContext.SecurityUsers.Any(p => p.UserName == model.UserName && p.SecurityUserCode != code))
            {
                return -1;
            }
            if (model.EmployeeCode.HasValue && _dbContext.SecurityUsers.Any(p => p.EmployeeCode == model.EmployeeCode && p.SecurityUserCode != code))
            {
                return -2;
            }
            return 0;
        }

        private static void CopyToEntity(SecurityUserModel model, SecurityUser user)
        {
            user.UserName = model.UserName;
            user.Password = EncryptionManager.Encrypt(model.Password);
            user.Name = model.Name;
            user.Arabic_Name = model.Arabic_Name;
            user.Email = model.Email;
            user.IsActive = model.IsActive;
            user.IsAdmin = model.IsAdmin;
            user.IsEditable = model.IsEditable;
            user.IsGeneral = model.IsGeneral;
            user.ClientUserCode = model.ClientUserCode;
            user.Lang = model.Lang;
            user.Skin = model.Skin;
            user.MobileLang = model.MobileLang;
            user.SecurityGroupCode = model.SecurityGroupCode;
            user.SecurityLevel = model.SecurityLevel;
            user.EmployeeCode = model.EmployeeCode;
            user.RecieveEmailNotifications = model.RecieveEmailNotifications;
            user.SignaturePhoto = model.SignaturePhoto;
            user.AllLocations = model.AllLocations;
            foreach (var location in (model.SecurityUserLocations ?? new List<SecurityUserLocationModel>()).Select(p => p.LocationCode).Distinct())
            {
                user.SecurityUserLocations.Add(new SecurityUserLocation { LocationCode = location });
            }
        }

        /// <summary>
        /// Gives the general user a client user code (the next one over the client's branches) when it
        /// has none, and adds the user to the client's other branch databases that have no user of that
        /// name (the branches are read from user.AppConnectionString). Branches that cannot be reached
        /// are left as they are.
        /// </summary>
        public void AddUserToAllBranches(SecurityUserModel user, string clientCode, int branchId)
        {
            var branches = new ErpClientRepository(user.AppConnectionString).GetBranchListByClientCode(clientCode);
            if (!user.ClientUserCode.HasValue)
            {
                int max = DapperDataLayer.Query<int?>(ConnectionString, "SELECT MAX([ClientUserCode]) FROM [dbo].[SecurityUser]").FirstOrDefault() ?? 0;
                foreach (var branch in branches.Where(p => p.BranchId != branchId))
                {
                    try
                    {
                        max = Math.Max(max, DapperDataLayer.Query<int?>(branch.BranchAppConnection, "SELECT MAX([ClientUserCode]) FROM [dbo].[SecurityUser]").FirstOrDefault() ?? 0);
                    }
                    catch (Exception ex)
                    {
                        LogInterface.WriteLog($"Reading client user codes on branch {branch.BranchId}: {ex}", LogInterface.LogCategory.Error, "AddUserToAllBranches");
                    }
                }
                user.ClientUserCode = max + 1;
            }
            DapperDataLayer.Execute(ConnectionString, "UPDATE [dbo].[SecurityUser] SET [ClientUserCode] = @ClientUserCode WHERE [SecurityUserCode] = @SecurityUserCode",
                new Dictionary<string, object> { { "ClientUserCode", user.ClientUserCode }, { "SecurityUserCode", user.SecurityUserCode } });

            var parameters = new Dictionary<string, object>
            {
                { "UserName", user.UserName },
                { "Password", EncryptionManager.Encrypt(user.Password) },
                { "Name", user.Name },
                { "Arabic_Name", user.Arabic_Name },
                { "Email", user.Email },
                { "IsActive", user.IsActive },
                { "IsEditable", user.IsEditable },
                { "Lang", user.Lang },
                { "Skin", user.Skin },
                { "MobileLang", user.MobileLang },
                { "SecurityGroupCode", user.SecurityGroupCode },
                { "ClientUserCode", user.ClientUserCode }
            };
            foreach (var branch in branches.Where(p => p.BranchId != branchId))
            {
                try
                {
                    if (DapperDataLayer.Query<int>(branch.BranchAppConnection, "SELECT COUNT(*) FROM [dbo].[SecurityUser] WHERE [UserName] = @UserName", parameters).First() == 0)
                    {
                        DapperDataLayer.Execute(branch.BranchAppConnection,
                            "INSERT INTO [dbo].[SecurityUser] ([UserName], [Password], [Name], [Arabic_Name], [Email], [IsActive], [IsEditable], [Lang], [Skin], [MobileLang], [SecurityGroupCode], [IsGeneral], [ClientUserCode]) " +
                            "VALUES (@UserName, @Password, @Name, @Arabic_Name, @Email, @IsActive, @IsEditable, @Lang, @Skin, @MobileLang, @SecurityGroupCode, 1, @ClientUserCode)",
                            parameters);
                    }
                }
                catch (Exception ex)
                {
                    LogInterface.WriteLog($"Adding user {user.UserName} on branch {branch.BranchId}: {ex}", LogInterface.LogCategory.Error, "AddUserToAllBranches");
                }
            }
            OperationResult = 1;
        }

        /// <summary>
        /// Removes the user with the locations, sections, employees, branches, authorities,
        /// notifications, menus and pages given to it. OperationResult is the rows removed, or -1 (and
        /// nothing removed) when the user has audited actions, notifications or delegations.
        /// </summary>
        public void Delete(int securityUserCode)
        {
            var parameters = new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } };
            bool related = DapperDataLayer.Query<int>(ConnectionString,
                "SELECT (SELECT COUNT(*) FROM [dbo].[AuditAction] WHERE [SecurityUserCode] = @SecurityUserCode) + " +
                "(SELECT COUNT(*) FROM [dbo].[Notification] WHERE [SecurityUserCode] = @SecurityUserCode) + " +
                "(SELECT COUNT(*) FROM [dbo].[NotificationUser] WHERE [SecurityUserCode] = @SecurityUserCode) + " +
                "(SELECT COUNT(*) FROM [dbo].[AC_AuthorityDelegation] WHERE [FromSecurityUserCode] = @SecurityUserCode OR [ToSecurityUserCode] = @SecurityUserCode)",
                parameters).First() > 0;
            if (related)
            {
                OperationResult = -1;
                return;
            }
            foreach (var table in new[]
                     {
                         "SecurityUserSection", "SecurityUserLocation", "SecurityUserEmployee", "SecurityUserEmployeeOrganization",
                         "SecurityUserBranch", "SecurityUserAuthority", "SecurityUserEmailNotification", "SecurityUserFavoriteMenu",
                         "SecurityUserForgotPassword", "SecurityUserDefaultPage"
                     })
            {
                DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[" + table + "] WHERE [SecurityUserCode] = @SecurityUserCode", parameters);
            }
            DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[SecurityUserDetail] WHERE [SecurityUserID] = @SecurityUserCode", parameters);
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[SecurityUser] WHERE [SecurityUserCode] = @SecurityUserCode", parameters);
        }

        /// <summary>
        /// Activates or deactivates the user.
        /// </summary>
        public void ActivateUser(int securityUserCode, bool isActive)
        {
            var user = _dbContext.SecurityUsers.Single(p => p.SecurityUserCode == securityUserCode);
            user.IsActive = isActive;
            _dbContext.SaveChanges();
            OperationResult = 1;
        }

        /// <summary>
        /// Copies the names and e-mail addresses of the employees to their users; false when it fails.
        /// </summary>
        public bool UpdateSecurityUserFromEmployee()
        {
            try
            {
                DapperDataLayer.Execute(ConnectionString,
                    "UPDATE [dbo].[SecurityUser] SET " +
                    "[Name] = (SELECT e.[Name] FROM [dbo].[Employees] e WHERE e.[EmployeeCode] = [SecurityUser].[EmployeeCode]), " +
                    "[Arabic_Name] = (SELECT e.[Arabic_Name] FROM [dbo].[Employees] e WHERE e.[EmployeeCode] = [SecurityUser].[EmployeeCode]), " +
                    "[Email] = (SELECT e.[EMail] FROM [dbo].[Employees] e WHERE e.[EmployeeCode] = [SecurityUser].[EmployeeCode]) " +
                    "WHERE EXISTS (SELECT 1 FROM [dbo].[Employees] e WHERE e.[EmployeeCode] = [SecurityUser].[EmployeeCode])");
                OperationResult = 1;
                return true;
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "UpdateSecurityUserFromEmployee");
                return false;
            }
        }

        /// <summary>
        /// Forgets the user's registered mobile devices (their notification tokens), so that the user
        /// can sign in from a new one.
        /// </summary>
        public void ResetUserDeviceId(int securityUserCode)
        {
            DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[MobileToken] WHERE [SecurityUserCode] = @SecurityUserCode",
                new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } });
            OperationResult = 1;
        }

        /// <summary>
        /// Sets the user's password to the default one (given as stored, encrypted).
        /// </summary>
        public void UpdateUserToDefualtPassword(int securityUserCode, string defaultPassword)
        {
            var user = _dbContext.SecurityUsers.Single(p => p.SecurityUserCode == securityUserCode);
            user.Password = defaultPassword;
            _dbContext.SaveChanges();
            OperationResult = 1;
        }

        /// <summary>
        /// The visible branches of the client, from the client database.
        /// </summary>
        public List<ClientBranchModel> GetClientBranchs(string appConnectionString, int clientCode)
        {
            return DapperDataLayer.Query<ClientBranchModel>(appConnectionString,
                "SELECT [BranchId], [BranchCode], [Name], [NameAr] FROM [dbo].[Branches] WHERE [ClientCode] = @ClientCode AND [IsVisible] = 1 ORDER BY [BranchId]",
                new Dictionary<string, object> { { "ClientCode", clientCode } }).ToList();
        }

        /// <summary>
        /// The branches given to the user (SecurityUserBranch), from the client database.
        /// </summary>
        public List<ClientBranchModel> GetSecurityUserBranchs(string appConnectionString, int securityUserCode)
        {
            List<int> branchCodes = _dbContext.SecurityUserBranches.Where(p => p.SecurityUserCode == securityUserCode).Select(p => p.BranchCode).Distinct().ToList();
            if (branchCodes.Count == 0)
            {
                return new List<ClientBranchModel>();
            }
            return DapperDataLayer.Query<ClientBranchModel>(appConnectionString,
                "SELECT [BranchId], [BranchCode], [Name], [NameAr] FROM [dbo].[Branches] WHERE [BranchCode] IN @BranchCodes ORDER BY [BranchId]",
                new Dictionary<string, object> { { "BranchCodes", branchCodes } }).ToList();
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
        /// The user of the employee, or null when the employee has none.
        /// </summary>
        public int? GetUserCodeByEmployeeCode(int employeeCode)
        {
            return _dbContext.SecurityUsers.Where(p => p.EmployeeCode == employeeCode).Select(p => (int?)p.SecurityUserCode).FirstOrDefault();
        }

        /// <summary>
        /// The user of the employee, or 0 when the employee has none.
        /// </summary>
        public int GetSecurityUsersCode(int employeeCode)
        {
            return GetUserCodeByEmployeeCode(employeeCode).GetValueOrDefault();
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

        /// <summary>
        /// Removes every user who is not an administrator, with the sections, locations, employees,
        /// branches, authorities, notifications, menus and pages given to them (a system reboot);
        /// OperationResult holds the users removed.
        /// </summary>
        public void DeleteAllSecurityUser()
        {
            const string users = "SELECT [SecurityUserCode] FROM [dbo].[SecurityUser] WHERE [IsAdmin] = 0";
            foreach (var table in new[]
                     {
                         "SecurityUserSection", "SecurityUserLocation", "SecurityUserEmployee", "SecurityUserEmployeeOrganization",
                         "SecurityUserBranch", "SecurityUserAuthority", "SecurityUserEmailNotification", "SecurityUserFavoriteMenu",
                         "SecurityUserForgotPassword", "SecurityUserDefaultPage"
                     })
            {
                DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[" + table + "] WHERE [SecurityUserCode] IN (" + users + ")");
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[SecurityUser] WHERE [IsAdmin] = 0");
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The active users of the location other than the calling user, of any group.
        /// </summary>
        public List<SecurityUserModel> FindUsersByGroup(byte? locationCode, int userCode)
        {
            return FindUsersByGroup(locationCode, userCode, null);
        }
    }
}
