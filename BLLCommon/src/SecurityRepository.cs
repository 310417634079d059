using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.Base45;
using DAL.Common;
using Models.Base;
using Models.Common;
using Models.Common.Models;
using Models.Personal;

namespace BLL.Common
{
    /// <summary>
    /// Sign-in and the security of the signed-in user on one branch database: checks the user's
    /// password, builds the session's LoggedUser (privileges, licensed menus, locations, sections
    /// and authorities), keeps the sign-in log and the lock-out after repeated failures, and handles
    /// password changes and the forgotten-password codes.
    /// </summary>
    public class SecurityRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// Failed sign-ins within the lock-out period after which the user name is refused.
        /// </summary>
        internal const int MaxFailedLogins = 5;

        /// <summary>
        /// Minutes a forgotten-password code stays usable once it has been confirmed.
        /// </summary>
        internal const int ForgotPasswordValidMinutes = 10;

        private const byte LoginFailed = (byte)SecurityLoginStatus.Failed;

        private readonly CommonEntities _dbContext;
        private bool _disposed;

        public SecurityRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        /// <summary>
        /// The site's general password (appSettings "GeneralPassword"): it signs in any active user
        /// and marks the session IsGeneralPassword. Unset, it signs in nobody.
        /// </summary>
        public string generalPassword => ConfigurationManager.AppSettings["GeneralPassword"];

        #region Sign-in

        /// <summary>
        /// The user signed in with the given password at the given location, or null when the user
        /// name is unknown, the user is inactive or the password is wrong. Menus are limited to
        /// the modules licensed in modulesLicenses (module code → licensed).
        /// </summary>
        public LoggedUser AuthenticateUser<TModule>(string userName, string password, byte locationCode,
            IDictionary<TModule, bool> modulesLicenses, string appConnectionString) where TModule : struct, Enum
        {
            SecurityUser user = FindActiveUser(userName);
            if (user == null || string.IsNullOrEmpty(password))
            {
                return null;
            }

            bool isGeneralPassword = !string.IsNullOrEmpty(generalPassword) && password == generalPassword;
            if (!isGeneralPassword && !EncryptionManager.Verify(user.Password, password))
            {
                return null;
            }

            LoggedUser loggedUser = BuildLoggedUser(user, locationCode, modulesLicenses);
            loggedUser.IsGeneralPassword = isGeneralPassword;
            return loggedUser;
        }

        /// <summary>
        /// The user signed in by a directory (LDAP, domain or machine account) that has already
        /// checked the password; null when the user name is unknown or inactive here.
        /// </summary>
        public LoggedUser AuthenticateUserByUserName<TModule>(string userName, byte locationCode,
            IDictionary<TModule, bool> modulesLicenses) where TModule : struct, Enum
        {
            SecurityUser user = FindActiveUser(userName);
            return user == null ? null : BuildLoggedUser(user, locationCode, modulesLicenses);
        }

        /// <summary>
        /// Whether the user name has failed to sign in MaxFailedLogins times within the last
        /// tryAfterMinutes minutes with no successful sign-in since. The log keeps the site's local
        /// time.
        /// </summary>
        public bool CheckIsExceededValidLogin(string userName, int tryAfterMinutes)
        {
            DateTime from = DateTime.Now.AddMinutes(-tryAfterMinutes);
            var statuses = _dbContext.SecurityLoginLogs
                .Where(p => p.UserName == userName && p.LoginDate >= from && (p.LoginType == "Log In" || p.LoginType == "Invalid Log In"))
                .OrderByDescending(p => p.LoginDate)
                .Select(p => p.Status)
                .Take(MaxFailedLogins)
                .ToList();

            return IsLockedOut(statuses);
        }

        /// <summary>
        /// The newest sign-in results first: locked out when the last MaxFailedLogins all failed.
        /// </summary>
        internal static bool IsLockedOut(IList<byte?> newestStatusesFirst)
        {
            return newestStatusesFirst.Count >= MaxFailedLogins
                   && newestStatusesFirst.Take(MaxFailedLogins).All(p => p == LoginFailed);
        }

        /// <summary>
        /// Clears the user's failed sign-ins of the lock-out period, which lifts a lock-out.
        /// </summary>
        public void ResetLoginLogs(int securityUserCode, int tryAfterMinutes)
        {
            DateTime from = DateTime.Now.AddMinutes(-tryAfterMinutes);
            string userName = _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == securityUserCode).Select(p => p.UserName).SingleOrDefault();
            var failed = _dbContext.SecurityLoginLogs.Where(p => p.UserName == userName && p.LoginDate >= from && p.Status == LoginFailed).ToList();
            _dbContext.SecurityLoginLogs.RemoveRange(failed);
            OperationResult = _dbContext.SaveChanges();
        }

        public void AddLog(SecurityLoginLogModel model)
        {
            _dbContext.SecurityLoginLogs.Add(Mapper.Map<SecurityLoginLogModel, SecurityLoginLog>(model));
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// False only for a user name that exists and is deactivated (an unknown name is refused as a wrong user
        /// name or password).
        /// </summary>
        public bool IsActiveUser(string userName)
        {
            return !_dbContext.SecurityUsers.Any(p => p.UserName == userName && !p.IsActive);
        }

        public bool IsFirstLogin(string userName)
        {
            return _dbContext.SecurityUsers.Any(p => p.UserName == userName && p.IsFirstLogin);
        }

        /// <summary>
        /// Marks that the user has accepted the terms and conditions.
        /// </summary>
        public int UpdateStateIsFirstLogin(int securityUserCode)
        {
            var user = _dbContext.SecurityUsers.Single(p => p.SecurityUserCode == securityUserCode);
            user.IsFirstLogin = false;
            OperationResult = _dbContext.SaveChanges();
            return OperationResult;
        }

        #endregion

        #region Users

        /// <summary>
        /// The user of the name; for an unknown name an empty user (no employee, no locations), which the
        /// sign-in reads on to its refusal.
        /// </summary>
        public SecurityUserModel GetUserByUserName(string userName)
        {
            return FindUserByUserName(userName) ?? new SecurityUserModel { Employee = new EmployeeLookupModel(), SecurityUserLocations = new List<SecurityUserLocationModel>() };
        }

        private SecurityUserModel FindUserByUserName(string userName)
        {
            var user = _dbContext.SecurityUsers.Include(p => p.SecurityUserLocations).Include(p => p.Employee).SingleOrDefault(p => p.UserName == userName);
            return user == null ? null : ToModel(user);
        }

        public SecurityUserModel GetUserByCode(int securityUserCode)
        {
            var user = _dbContext.SecurityUsers.Include(p => p.SecurityUserLocations).Include(p => p.Employee).SingleOrDefault(p => p.SecurityUserCode == securityUserCode);
            return user == null ? null : ToModel(user);
        }

        /// <summary>
        /// The location the employee works at; null when the employee has none or is unknown.
        /// </summary>
        public byte? GetEmployeeLocationCode(int employeeCode)
        {
            return _dbContext.Employees.Where(p => p.EmployeeCode == employeeCode).Select(p => p.LocationCode).FirstOrDefault();
        }

        /// <summary>
        /// The employees the user may see: those linked to the user directly.
        /// </summary>
        public List<int> GetAllUserEmployees(int securityUserCode)
        {
            return DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT DISTINCT [EmployeeCode] FROM [dbo].[SecurityUserEmployee] WHERE [SecurityUserCode] = @SecurityUserCode",
                    new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } }).ToList();
        }

        /// <summary>
        /// Those of the users who have a registered mobile device (a notification token).
        /// </summary>
        public List<int> GetUsersFromMobileToken(List<int> securityUserCodes)
        {
            if (securityUserCodes == null || securityUserCodes.Count == 0)
                return new List<int>();
            return DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT DISTINCT [SecurityUserCode] FROM [dbo].[MobileToken] WHERE [SecurityUserCode] IN @SecurityUserCodes",
                    new Dictionary<string, object> { { "SecurityUserCodes", securityUserCodes } }).ToList();
        }

        /// <summary>
        /// The employees linked to the user with full option (all their data, salaries included).
        /// </summary>
        public List<int> GetAllUserEmployeesFullOption(int securityUserCode)
        {
            return DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT DISTINCT [EmployeeCode] FROM [dbo].[SecurityUserEmployee] WHERE [SecurityUserCode] = @SecurityUserCode AND [FullOption] = 1",
                    new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } }).ToList();
        }

        /// <summary>
        /// The active employees under the employee in the organization structure: those of the
        /// sections, departments and divisions the employee manages.
        /// </summary>
        public List<int> GetUserEmployeePrivilage(int employeeCode)
        {
            return DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT DISTINCT e.[EmployeeCode] FROM [dbo].[Employees] e " +
                    "INNER JOIN [dbo].[Sections] s ON s.[SectionCode] = e.[SectionCode] " +
                    "LEFT JOIN [dbo].[Departments] d ON d.[DepartmentCode] = s.[DepartmentCode] " +
                    "LEFT JOIN [dbo].[Divisions] v ON v.[DivisionCode] = d.[DivisionCode] " +
                    "WHERE (e.[Active] IS NULL OR e.[Active] = 1) AND (s.[ManagerCode] = @EmployeeCode OR d.[ManagerCode] = @EmployeeCode OR v.[ManagerCode] = @EmployeeCode)",
                    new Dictionary<string, object> { { "EmployeeCode", employeeCode } }).ToList();
        }

        /// <summary>
        /// The employees and sections the user may see when privileges follow the organization
        /// structure: the employees under the user's employee, less those excluded for the user and
        /// with those added to the user from outside (SecurityUserEmployeeOrganization), and their sections.
        /// </summary>
        public EmployeePrivilage GetUserSectionsEmployeePrivilage(LoggedUser user)
        {
            var organization = DapperDataLayer.Query<UserEmployeeOrganizationModel>(ConnectionString,
                    "SELECT [EmployeeCode], [IsExcluded] FROM [dbo].[SecurityUserEmployeeOrganization] WHERE [SecurityUserCode] = @SecurityUserCode",
                    new Dictionary<string, object> { { "SecurityUserCode", user.UserCode } }).ToList();
            List<int> employees = GetUserEmployeePrivilage(user.EmployeeCode.GetValueOrDefault())
                .Except(organization.Where(p => p.IsExcluded).Select(p => p.EmployeeCode))
                .Union(organization.Where(p => !p.IsExcluded).Select(p => p.EmployeeCode))
                .ToList();
            List<string> sections = employees.Count == 0
                ? new List<string>()
                : DapperDataLayer.Query<string>(ConnectionString,
                    "SELECT DISTINCT [SectionCode] FROM [dbo].[Employees] WHERE [SectionCode] IS NOT NULL AND [EmployeeCode] IN @EmployeeCodes",
                    new Dictionary<string, object> { { "EmployeeCodes", employees } }).ToList();
            return new EmployeePrivilage { UserEmployees = employees, UserSections = sections };
        }

        /// <summary>
        /// The employee behind the user, or null when the user is not an employee.
        /// </summary>
        public EmployeeModel GetEmployeeBySecurityUserCode(int securityUserCode)
        {
            return DapperDataLayer.Query<EmployeeModel>(ConnectionString,
                    "SELECT e.EmployeeCode, e.Name, e.Arabic_Name, e.EMail FROM [dbo].[Employees] e " +
                    "INNER JOIN [dbo].[SecurityUser] u ON u.EmployeeCode = e.EmployeeCode WHERE u.SecurityUserCode = @SecurityUserCode",
                    new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } })
                .FirstOrDefault();
        }

        public bool? GetSex(int employeeCode)
        {
            return _dbContext.Employees.Where(p => p.EmployeeCode == employeeCode).Select(p => p.Sex).FirstOrDefault();
        }

        public void ChangeLanguage(int securityUserCode, string lang)
        {
            var user = _dbContext.SecurityUsers.Single(p => p.SecurityUserCode == securityUserCode);
            user.Lang = lang;
            OperationResult = _dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        public void ChangeSkin(int securityUserCode, string skin)
        {
            var user = _dbContext.SecurityUsers.Single(p => p.SecurityUserCode == securityUserCode);
            user.Skin = skin;
            OperationResult = _dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        #endregion

        #region Menus and privileges

        public SystemMenuModel GetSystemMenu(int systemMenuCode)
        {
            var menu = _dbContext.SystemMenus.SingleOrDefault(p => p.SystemMenuCode == systemMenuCode);
            return menu == null ? null : Mapper.Map<SystemMenu, SystemMenuModel>(menu);
        }

        /// <summary>
        /// The menu when the user may open it (see GetSystemMenusForBoard); null otherwise.
        /// </summary>
        public SystemMenuModel GetSystemMenu(int securityUserCode, int systemMenuCode)
        {
            var menu = GetUserMenus(securityUserCode).FirstOrDefault(p => p.SystemMenuCode == systemMenuCode);
            return menu == null ? null : Mapper.Map<SystemMenu, SystemMenuModel>(menu);
        }

        /// <summary>
        /// The menu's privileges (1: the page itself, 2: an action on it), by ID.
        /// </summary>
        public List<SecurityPrivilegeModel> GetPrivilegeByMenuCode(int systemMenuCode)
        {
            return _dbContext.SecurityPrivileges.Where(p => p.SystemMenuCode == systemMenuCode).OrderBy(p => p.ID).ToList()
                .Select(p => new SecurityPrivilegeModel
                {
                    ID = p.ID,
                    DescriptionAR = p.DescriptionAR,
                    DescriptionEN = p.DescriptionEN,
                    SystemMenuCode = p.SystemMenuCode.GetValueOrDefault(),
                    PrivilegeType = p.PrivilegeType.GetValueOrDefault()
                }).ToList();
        }

        public List<SecurityPrivilegeModel> GetSecurityPrivilegesBySystemMenuCode(int systemMenuCode)
        {
            return GetPrivilegeByMenuCode(systemMenuCode);
        }

        /// <summary>
        /// Renames the privilege.
        /// </summary>
        public void UpdateSecurityPrivilege(SecurityPrivilegeModel model)
        {
            var privilege = _dbContext.SecurityPrivileges.Single(p => p.ID == model.ID);
            privilege.DescriptionEN = model.DescriptionEN;
            privilege.DescriptionAR = model.DescriptionAR;
            _dbContext.SaveChanges();
            OperationResult = 1;
        }

        /// <summary>
        /// Adds the privilege under the next free ID, which the model takes.
        /// </summary>
        public void AddSecurityPrivilege(SecurityPrivilegeModel model)
        {
            model.ID = (_dbContext.SecurityPrivileges.Select(p => (int?)p.ID).Max() ?? 0) + 1;
            _dbContext.SecurityPrivileges.Add(new DAL.Common.SecurityPrivilege
            {
                ID = model.ID,
                DescriptionAR = model.DescriptionAR,
                DescriptionEN = model.DescriptionEN,
                SystemMenuCode = model.SystemMenuCode,
                PrivilegeType = (byte)model.PrivilegeType
            });
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Whether the user (directly or through the group) holds a privilege of the menu, and the
        /// menu belongs to a licensed module.
        /// </summary>
        public bool CheckPrivilegeByMenuCode<TModule>(int securityUserCode, int? systemMenuCode,
            IDictionary<TModule, bool> modulesLicenses) where TModule : struct, Enum
        {
            if (!systemMenuCode.HasValue)
            {
                return false;
            }

            List<int> menuModules = GetMenuModules(new[] { systemMenuCode.Value })
                .Where(p => p.SystemMenuCode == systemMenuCode.Value).Select(p => p.AppModuleCode).ToList();
            if (!IsModuleLicensed(menuModules, modulesLicenses))
            {
                return false;
            }

            List<int> privileges = GetUserPrivileges(securityUserCode);
            return _dbContext.SecurityPrivileges.Any(p => p.SystemMenuCode == systemMenuCode && privileges.Contains(p.ID));
        }

        /// <summary>
        /// A menu is licensed when it belongs to no module, or when one of its modules is licensed.
        /// A module missing from the licences, or no licences at all, counts as not licensed.
        /// </summary>
        internal static bool IsModuleLicensed<TModule>(ICollection<int> menuModuleCodes, IDictionary<TModule, bool> modulesLicenses)
            where TModule : struct, Enum
        {
            if (menuModuleCodes.Count == 0)
            {
                return true;
            }
            if (modulesLicenses == null)
            {
                return false;
            }
            return modulesLicenses.Any(p => p.Value && menuModuleCodes.Contains(Convert.ToInt32(p.Key)));
        }

        /// <summary>
        /// The menus the user sees: every licensed menu the user holds a privilege of, and the
        /// licensed menus above them, so that each visible page keeps its path from a main menu.
        /// </summary>
        internal static List<SystemMenu> FilterUserMenus<TModule>(IList<SystemMenu> allMenus, ICollection<int> privilegedMenuCodes,
            ILookup<int, int> menuModules, IDictionary<TModule, bool> modulesLicenses) where TModule : struct, Enum
        {
            var menus = allMenus.ToDictionary(p => p.SystemMenuCode);
            var visible = new HashSet<int>();

            foreach (int menuCode in privilegedMenuCodes.Where(menus.ContainsKey))
            {
                var path = new List<int>();
                int? current = menuCode;
                bool licensed = true;
                while (current.HasValue && menus.ContainsKey(current.Value) && !path.Contains(current.Value))
                {
                    if (!IsModuleLicensed(menuModules[current.Value].ToList(), modulesLicenses))
                    {
                        licensed = false;
                        break;
                    }
                    path.Add(current.Value);
                    current = menus[current.Value].ParentID;
                }
                if (licensed)
                {
                    visible.UnionWith(path);
                }
            }

            return allMenus.Where(p => visible.Contains(p.SystemMenuCode)).OrderBy(p => p.Sequence).ToList();
        }

        /// <summary>
        /// The privilege IDs the user holds, directly or through the security group.
        /// </summary>
        private List<int> GetUserPrivileges(int securityUserCode)
        {
            int groupCode = _dbContext.SecurityUsers.Where(p => p.SecurityUserCode == securityUserCode).Select(p => p.SecurityGroupCode).FirstOrDefault();
            return _dbContext.SecurityUserDetails.Where(p => p.SecurityUserID == securityUserCode).Select(p => p.PrivilegeID)
                .Union(_dbContext.SecurityGroupDetails.Where(p => p.SecurityGroupID == groupCode).Select(p => p.PrivilegeID))
                .ToList();
        }

        private List<MenuModuleRow> GetMenuModules(IEnumerable<int> systemMenuCodes)
        {
            return DapperDataLayer.Query<MenuModuleRow>(ConnectionString,
                    "SELECT SystemMenuCode, AppModuleCode FROM [dbo].[SystemMenuModule] WHERE SystemMenuCode IN @SystemMenuCodes",
                    new Dictionary<string, object> { { "SystemMenuCodes", systemMenuCodes.ToList() } })
                .ToList();
        }

        private List<MenuModuleRow> GetAllMenuModules()
        {
            return DapperDataLayer.Query<MenuModuleRow>(ConnectionString,
                "SELECT SystemMenuCode, AppModuleCode FROM [dbo].[SystemMenuModule]").ToList();
        }

        private class MenuModuleRow
        {
            public int SystemMenuCode { get; set; }
            public int AppModuleCode { get; set; }
        }

        #endregion

        #region Authorities

        /// <summary>
        /// The authority with this code, as the one-item list the session keeps.
        /// </summary>
        public List<AuthorityM> GetUserAuthority(int authorityCode)
        {
            return _dbContext.Set<AC_Authority>().Where(p => p.AuthorityCode == authorityCode)
                .Select(p => new AuthorityM { AuthorityCode = p.AuthorityCode }).ToList();
        }

        /// <summary>
        /// The user's authorities in force now, the default one first.
        /// </summary>
        public List<AuthorityM> GetUserAuthorityLst(int securityUserCode, byte? locationCode)
        {
            return GetActiveAuthorities(securityUserCode);
        }

        public List<AuthorityM> GetUserAuthoritiesByLocation(int securityUserCode, byte locationCode)
        {
            return GetActiveAuthorities(securityUserCode);
        }

        private List<AuthorityM> GetActiveAuthorities(int securityUserCode)
        {
            DateTime now = DateTime.Now;
            return _dbContext.Set<SecurityUserAuthority>()
                .Where(p => p.SecurityUserCode == securityUserCode && !p.IsDeleted
                            && (p.StartDate == null || p.StartDate <= now) && (p.EndDate == null || p.EndDate >= now))
                .OrderByDescending(p => p.IsDefault)
                .Select(p => new AuthorityM { AuthorityCode = p.AuthorityCode })
                .ToList();
        }

        #endregion

        #region Passwords

        /// <summary>
        /// The password policy of the user's security group, or null when the group has none and
        /// the branch settings (SecurityPassword*) apply.
        /// </summary>
        public PasswordPolicyModel GetPasswordPolicyForSecurityUsers(string userName)
        {
            var policy = _dbContext.SecurityUsers.Where(p => p.UserName == userName).Select(p => p.SecurityGroup.PasswordPolicy).FirstOrDefault();
            return policy == null ? null : Mapper.Map<PasswordPolicy, PasswordPolicyModel>(policy);
        }

        /// <summary>
        /// The password rules of the security group: its password policy, else the branch settings
        /// (SecurityPassword*).
        /// </summary>
        public PasswordPolicyModel GetUserPasswordPolicyToChangePassword(int securityGroupCode)
        {
            var policy = _dbContext.SecurityGroups.Where(p => p.SecurityGroupCode == securityGroupCode).Select(p => p.PasswordPolicy).FirstOrDefault();
            PasswordRules rules = GetPasswordRules(policy);
            return new PasswordPolicyModel
            {
                PasswordPolicyCode = policy?.PasswordPolicyCode,
                SecurityPasswordCount = rules.Count,
                SecurityPasswordNumber = rules.Number,
                SecurityPasswordCharacters = rules.Characters,
                SecurityPasswordSymbols = rules.Symbols
            };
        }

        /// <summary>
        /// Whether the user who changes the default password may do so: the user's code and 1, or
        /// 0 for an unknown user, or -1 when the branch verifies users through their employee
        /// (VerificationLevelAtLogin) and the user is not an employee.
        /// </summary>
        public int CheckValidUpdatePassword(ChangeDefaultPasswordModel model, out int securityUserCode)
        {
            return CheckValidUpdatePassword(model.UserName, out securityUserCode);
        }

        public int CheckValidUpdatePassword(ForgetPasswordModel model, out int securityUserCode)
        {
            return CheckValidUpdatePassword(model.UserName, out securityUserCode);
        }

        private int CheckValidUpdatePassword(string userName, out int securityUserCode)
        {
            securityUserCode = 0;
            var user = _dbContext.SecurityUsers.SingleOrDefault(p => p.UserName == userName);
            if (user == null)
            {
                return 0;
            }
            securityUserCode = user.SecurityUserCode;

            string verificationLevel = _dbContext.ConfigParameters.Where(p => p.ConfigKey == "VerificationLevelAtLogin").Select(p => p.ConfigValue).FirstOrDefault();
            bool verifiesEmployee = !string.IsNullOrWhiteSpace(verificationLevel) && verificationLevel != "0" && !string.Equals(verificationLevel, "false", StringComparison.OrdinalIgnoreCase);
            if (verifiesEmployee && !user.EmployeeCode.HasValue)
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Sets a new password after checking it. OperationResult is the rows written, or -1 when
        /// the old password is wrong (not checked on a reset, isResetPassword), -2 when the new one
        /// equals the old, -3 without a digit, -4 without a letter, -5 without a symbol and -6 when
        /// shorter than passwordCount, as the group's password policy or the branch settings ask.
        /// </summary>
        public void ChangePassword(ChangePasswordModel model, string appConnectionString, out int passwordCount, bool isResetPassword = false)
        {
            var user = _dbContext.SecurityUsers.Include(p => p.SecurityGroup.PasswordPolicy).Single(p => p.SecurityUserCode == model.SecurityUserCode);
            PasswordRules rules = GetPasswordRules(user.SecurityGroup?.PasswordPolicy);
            passwordCount = rules.Count;

            if (!isResetPassword && !EncryptionManager.Verify(user.Password, model.OldPassword))
            {
                OperationResult = -1;
                return;
            }

            int result = ValidateNewPassword(model.Password, model.OldPassword, rules);
            if (result < 0)
            {
                OperationResult = result;
                return;
            }

            user.Password = EncryptionManager.Encrypt(model.Password);
            if (user.RandomPasswordStatus == (byte)SecurityUserRandomPasswordStatus.ResetRandom)
            {
                user.RandomPasswordStatus = (byte)SecurityUserRandomPasswordStatus.UpdatedRandom;
            }
            OperationResult = _dbContext.SaveChanges();
        }

        internal struct PasswordRules
        {
            public int Count;
            public bool Number;
            public bool Characters;
            public bool Symbols;
        }

        /// <summary>
        /// 1 when the new password keeps the rules, else the first rule it breaks: -2 equals the old
        /// password, -3 no digit, -4 no letter, -5 no symbol, -6 too short.
        /// </summary>
        internal static int ValidateNewPassword(string password, string oldPassword, PasswordRules rules)
        {
            password = password ?? string.Empty;
            if (password == oldPassword)
            {
                return -2;
            }
            if (rules.Number && !password.Any(char.IsDigit))
            {
                return -3;
            }
            if (rules.Characters && !password.Any(char.IsLetter))
            {
                return -4;
            }
            if (rules.Symbols && password.All(char.IsLetterOrDigit))
            {
                return -5;
            }
            if (password.Length < rules.Count)
            {
                return -6;
            }
            return 1;
        }

        private PasswordRules GetPasswordRules(PasswordPolicy policy)
        {
            if (policy != null)
            {
                return new PasswordRules
                {
                    Count = policy.SecurityPasswordCount,
                    Number = policy.SecurityPasswordNumber,
                    Characters = policy.SecurityPasswordCharacters,
                    Symbols = policy.SecurityPasswordSymbols
                };
            }

            var keys = new[] { "SecurityPasswordCount", "SecurityPasswordNumber", "SecurityPasswordCharacters", "SecurityPasswordSymbols" };
            var values = _dbContext.ConfigParameters.Where(p => keys.Contains(p.ConfigKey)).ToDictionary(p => p.ConfigKey, p => p.ConfigValue);
            string Value(string key) => values.TryGetValue(key, out string value) ? value : null;
            return new PasswordRules
            {
                Count = int.TryParse(Value("SecurityPasswordCount"), out int count) ? count : 0,
                Number = bool.TryParse(Value("SecurityPasswordNumber"), out bool number) && number,
                Characters = bool.TryParse(Value("SecurityPasswordCharacters"), out bool characters) && characters,
                Symbols = bool.TryParse(Value("SecurityPasswordSymbols"), out bool symbols) && symbols
            };
        }

        #endregion

        #region Forgotten password

        /// <summary>
        /// Whether the user name exists, is active and has this e-mail address; message says why
        /// not.
        /// </summary>
        public bool IsUserNameAndEmailValid(string userName, string email, out string message, out SecurityUserModel securityUser)
        {
            message = string.Empty;
            securityUser = FindUserByUserName(userName);
            if (securityUser == null)
            {
                message = Models.Base.Resources.ValidationMessageRes.MsgInvalidUserNameOrPassword;
                return false;
            }
            if (!securityUser.IsActive)
            {
                message = Models.Base.Resources.ValidationMessageRes.MsgUserNameNotActive;
                return false;
            }
            if (string.IsNullOrWhiteSpace(securityUser.Email))
            {
                message = Models.Base.Resources.ValidationMessageRes.UserDoesNotHaveEmail;
                return false;
            }
            if (!string.Equals(securityUser.Email.Trim(), (email ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase))
            {
                message = Models.Base.Resources.ValidationMessageRes.EmailInvalid;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether the user name exists and is active; message says why not.
        /// </summary>
        public bool IsUserNameValid(string userName, out string message, out SecurityUserModel securityUser)
        {
            message = string.Empty;
            securityUser = FindUserByUserName(userName);
            if (securityUser == null)
            {
                message = Models.Base.Resources.ValidationMessageRes.MsgInvalidUserNameOrPassword;
                return false;
            }
            if (!securityUser.IsActive)
            {
                message = Models.Base.Resources.ValidationMessageRes.MsgUserNameNotActive;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A random password of ten characters with a lower-case and an upper-case letter, a digit and
        /// a symbol.
        /// </summary>
        public string GetRandomString()
        {
            const string lower = "abcdefghijklmnopqrstuvwxyz", upper = "ABCDEFGHIJKLMNOPQRSTUVWXYZ", digits = "0123456789", symbols = "!@#$%^&*?_~";
            string[] sets = { lower, upper, digits, symbols, lower + upper + digits };
            using (var generator = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[20];
                generator.GetBytes(bytes);
                var chars = new char[10];
                for (int i = 0; i < chars.Length; i++)
                {
                    string set = sets[Math.Min(i, sets.Length - 1)];
                    chars[i] = set[bytes[i] % set.Length];
                }
                // shuffle so that the kinds of character do not stand in a fixed order
                for (int i = chars.Length - 1; i > 0; i--)
                {
                    int j = bytes[10 + i] % (i + 1);
                    (chars[i], chars[j]) = (chars[j], chars[i]);
                }
                return new string(chars);
            }
        }

        /// <summary>
        /// Stores the random password (user.Password) sent to the user, the e-mail it went to when
        /// given, and the state of the sending; returns the rows written.
        /// </summary>
        public int RandomPassword(SecurityUserModel securityUser, byte randomPasswordStatus)
        {
            var user = _dbContext.SecurityUsers.Single(p => p.SecurityUserCode == securityUser.SecurityUserCode);
            user.Password = EncryptionManager.Encrypt(securityUser.Password);
            user.RandomPasswordStatus = randomPasswordStatus;
            if (!string.IsNullOrWhiteSpace(securityUser.Email))
            {
                user.Email = securityUser.Email;
            }
            OperationResult = _dbContext.SaveChanges();
            return OperationResult;
        }

        /// <summary>
        /// A random six-digit verification code.
        /// </summary>
        public int GetVercationCode()
        {
            using (var generator = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                byte[] bytes = new byte[4];
                generator.GetBytes(bytes);
                return 100000 + (int)(BitConverter.ToUInt32(bytes, 0) % 900000);
            }
        }

        /// <summary>
        /// Stores the verification code sent to the user; returns its id.
        /// </summary>
        public int AddUserForgotPassword(SecurityUserForgotPasswordModel model)
        {
            var entity = new SecurityUserForgotPassword
            {
                SecurityUserCode = model.SecurityUserCode,
                VercationCode = model.VercationCode,
                CreationDate = model.CreationDate,
                IsValidVercation = false
            };
            _dbContext.SecurityUserForgotPasswords.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            return entity.ForgotPasswordId;
        }

        /// <summary>
        /// Whether the code is the one sent for this request and has not been used yet.
        /// </summary>
        public bool CheckVercationCode(int vercationCode, int forgotPasswordId)
        {
            return _dbContext.SecurityUserForgotPasswords.Any(p => p.ForgotPasswordId == forgotPasswordId && p.VercationCode == vercationCode && !p.IsValidVercation);
        }

        /// <summary>
        /// Marks the code confirmed and opens the time within which the password may be changed.
        /// </summary>
        public void UpdateSecurityUserForgotPassword(int forgotPasswordId)
        {
            var entity = _dbContext.SecurityUserForgotPasswords.Single(p => p.ForgotPasswordId == forgotPasswordId);
            entity.IsValidVercation = true;
            entity.ChangeValidUntilDate = DateTime.Now.AddMinutes(ForgotPasswordValidMinutes);
            OperationResult = _dbContext.SaveChanges();
        }

        public SecurityUserForgotPasswordModel GetForgotPasswordById(int forgotPasswordId)
        {
            var entity = _dbContext.SecurityUserForgotPasswords.SingleOrDefault(p => p.ForgotPasswordId == forgotPasswordId);
            return entity == null ? null : Mapper.Map<SecurityUserForgotPassword, SecurityUserForgotPasswordModel>(entity);
        }

        /// <summary>
        /// Whether the confirmed code still allows the password to be changed now.
        /// </summary>
        public bool CheckChangeValidUntilDate(int forgotPasswordId)
        {
            DateTime now = DateTime.Now;
            return _dbContext.SecurityUserForgotPasswords.Any(p => p.ForgotPasswordId == forgotPasswordId && p.IsValidVercation && p.ChangeValidUntilDate >= now);
        }

        #endregion

        #region Logged user

        private SecurityUser FindActiveUser(string userName)
        {
            if (string.IsNullOrWhiteSpace(userName))
            {
                return null;
            }
            return _dbContext.SecurityUsers
                .Include(p => p.Employee)
                .Include(p => p.SecurityUserLocations.Select(l => l.Location))
                .SingleOrDefault(p => p.UserName == userName && p.IsActive);
        }

        private LoggedUser BuildLoggedUser<TModule>(SecurityUser user, byte locationCode, IDictionary<TModule, bool> modulesLicenses)
            where TModule : struct, Enum
        {
            List<int> privileges = GetUserPrivileges(user.SecurityUserCode);
            List<int> privilegedMenus = _dbContext.SecurityPrivileges
                .Where(p => privileges.Contains(p.ID) && p.SystemMenuCode != null)
                .Select(p => p.SystemMenuCode.Value).Distinct().ToList();

            ILookup<int, int> menuModules = GetAllMenuModules().ToLookup(p => p.SystemMenuCode, p => p.AppModuleCode);
            List<SystemMenu> menus = FilterUserMenus(_dbContext.SystemMenus.Where(p => p.IsVisible).ToList(), privilegedMenus, menuModules, modulesLicenses);
            List<SystemMenuModel> mainMenus = Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(menus.Where(p => p.ParentID == null).ToList());
            List<SystemMenuModel> subMenus = Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(menus.Where(p => p.ParentID != null).ToList());

            List<AuthorityM> authorities = GetActiveAuthorities(user.SecurityUserCode);
            List<string> sections = _dbContext.Set<SecurityUserSection>()
                .Where(p => p.SecurityUserCode == user.SecurityUserCode && (p.LocationCode == null || p.LocationCode == locationCode))
                .Select(p => p.SectionCode).Distinct().ToList();
            var employees = _dbContext.Set<SecurityUserEmployee>()
                .Where(p => p.SecurityUserCode == user.SecurityUserCode && p.LocationCode == locationCode)
                .Select(p => new { p.EmployeeCode, p.FullOption }).ToList();
            List<string> departments = _dbContext.Set<Section>().Where(p => sections.Contains(p.SectionCode)).Select(p => p.DepartmentCode).Distinct().ToList();
            List<string> divisions = _dbContext.Set<Department>().Where(p => departments.Contains(p.DepartmentCode)).Select(p => p.DivisionCode).Distinct().ToList();
            List<int> favoriteMenus = _dbContext.Set<SecurityUserFavoriteMenu>()
                .Where(p => p.SecurityUserCode == user.SecurityUserCode && !p.IsMobile)
                .OrderBy(p => p.OrderNo).Select(p => p.SystemMenuCode).ToList();

            var location = user.SecurityUserLocations.FirstOrDefault(p => p.LocationCode == locationCode);

            return new LoggedUser
            {
                UserCode = user.SecurityUserCode,
                UserName = user.UserName,
                Name = user.Name,
                Arabic_Name = user.Arabic_Name,
                EmployeeCode = user.EmployeeCode,
                GroupCode = user.SecurityGroupCode,
                IsAdmin = user.IsAdmin,
                IsDALTATO = string.Equals(user.UserName, "daltato", StringComparison.OrdinalIgnoreCase),
                Lang = user.Lang,
                Skin = user.Skin,
                Sex = user.Employee?.Sex ?? false,
                DefaultMenuCode = user.DefaultMenuCode,
                LocationCode = locationCode,
                IsMainLocation = location?.Location?.IsMainLocation ?? false,
                UserLocations = user.SecurityUserLocations.Select(p => new SecurityUserLocationModel
                {
                    SecurityUserCode = p.SecurityUserCode,
                    LocationCode = p.LocationCode,
                    IsMainLocation = p.Location?.IsMainLocation ?? false
                }).ToList(),
                UserPrivileges = privileges,
                MainMenuList = mainMenus,
                SubMenuList = subMenus,
                MainMenuCode = menus.Where(p => p.ParentID == null).Select(p => p.SystemMenuCode).FirstOrDefault(),
                UserFavoriteMenus = string.Join(",", favoriteMenus),
                UserAuthorities = authorities,
                UserAuthorityLst = authorities,
                UserAuthorityCode = authorities.FirstOrDefault()?.AuthorityCode ?? 0,
                UserSections = sections,
                UserDepartments = string.Join(",", departments),
                UserDivisions = string.Join(",", divisions.Where(p => p != null)),
                UserEmployees = employees.Select(p => p.EmployeeCode).ToList(),
                UserEmployeesFullOption = employees.Where(p => p.FullOption).Select(p => p.EmployeeCode).ToList(),
                IsSendMail = true
            };
        }

        private SecurityUserModel ToModel(SecurityUser user)
        {
            var model = Mapper.Map<SecurityUser, SecurityUserModel>(user);
            var locationCodes = user.SecurityUserLocations.Select(p => p.LocationCode).ToList();
            var mainLocations = _dbContext.Locations.Where(p => locationCodes.Contains(p.LocationCode) && p.IsMainLocation).Select(p => p.LocationCode).ToList();
            model.SecurityUserLocations = user.SecurityUserLocations.Select(p => new SecurityUserLocationModel
            {
                SecurityUserCode = p.SecurityUserCode,
                LocationCode = p.LocationCode,
                IsMainLocation = mainLocations.Contains(p.LocationCode)
            }).ToList();
            // The user's employee; empty (no sex known) for a user who is not an employee.
            model.Employee = user.Employee == null ? new EmployeeLookupModel() : new EmployeeLookupModel
            {
                EmployeeCode = user.Employee.EmployeeCode,
                Name = user.Employee.Name,
                Arabic_Name = user.Employee.Arabic_Name,
                Sex = user.Employee.Sex
            };
            return model;
        }

        #endregion

        #region User settings

        /// <summary>
        /// The user's default page, favourite pages (in their order), e-mail notifications and
        /// default page under each main menu.
        /// </summary>
        public UserSettingsModel GetUserSettings(int securityUserCode)
        {
            var user = _dbContext.SecurityUsers.Single(p => p.SecurityUserCode == securityUserCode);
            return new UserSettingsModel
            {
                SecurityUserCode = securityUserCode,
                DefaultMenuCode = user.DefaultMenuCode,
                UserFavoriteMenus = _dbContext.Set<SecurityUserFavoriteMenu>()
                    .Where(p => p.SecurityUserCode == securityUserCode && !p.IsMobile)
                    .OrderBy(p => p.OrderNo)
                    .Select(p => new SecurityUserFavoriteMenuModel { SecurityUserCode = p.SecurityUserCode, SystemMenuCode = p.SystemMenuCode, OrderNo = p.OrderNo, IsSelected = true })
                    .ToList(),
                UserEmailNotifications = _dbContext.Set<SecurityUserEmailNotification>()
                    .Where(p => p.SecurityUserCode == securityUserCode)
                    .Select(p => new SecurityUserEmailNotificationModel { SecurityUserCode = p.SecurityUserCode, EmailTemplateTypeCode = p.EmailTemplateTypeCode, IsSelected = true })
                    .ToList(),
                DefaultPagesForParentMenu = GetDefaultPagesForParentMenu(securityUserCode)
            };
        }

        /// <summary>
        /// The page the user opens under each main menu (SecurityUserDefaultPage).
        /// </summary>
        public List<SecurityUserDefaultPageModel> GetDefaultPagesForParentMenu(int securityUserCode)
        {
            return DapperDataLayer.Query<SecurityUserDefaultPageModel>(ConnectionString,
                    "SELECT [SecurityUserCode], [ParentMenuCode], [SystemMenuCode] FROM [dbo].[SecurityUserDefaultPage] WHERE [SecurityUserCode] = @SecurityUserCode",
                    new Dictionary<string, object> { { "SecurityUserCode", securityUserCode } })
                .ToList();
        }

        /// <summary>
        /// The page the user opens under the main menu; null when none is chosen.
        /// </summary>
        public int? GetDefaultForParentMenuForUser(int securityUserCode, int parentMenuCode)
        {
            return DapperDataLayer.Query<int?>(ConnectionString,
                    "SELECT [SystemMenuCode] FROM [dbo].[SecurityUserDefaultPage] WHERE [SecurityUserCode] = @SecurityUserCode AND [ParentMenuCode] = @ParentMenuCode",
                    new Dictionary<string, object> { { "SecurityUserCode", securityUserCode }, { "ParentMenuCode", parentMenuCode } })
                .FirstOrDefault();
        }

        /// <summary>
        /// The page privileges given to the user directly (SecurityUserDetail), with the user's name.
        /// </summary>
        public List<SecurityUserDetailModel> GetSecurityUserDetail(int securityUserCode)
        {
            return _dbContext.SecurityUserDetails.Where(p => p.SecurityUserID == securityUserCode)
                .Select(p => new SecurityUserDetailModel { SecurityUserID = p.SecurityUserID, PrivilegeID = p.PrivilegeID, UserName = p.SecurityUser.UserName })
                .ToList();
        }

        /// <summary>
        /// Every menu, in its order.
        /// </summary>
        public List<SystemMenuModel> GetAllSystemMenus()
        {
            return Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(_dbContext.SystemMenus.OrderBy(p => p.Sequence).ToList());
        }

        /// <summary>
        /// The visible menus, in their order.
        /// </summary>
        public List<SystemMenuModel> GetAllSystemMenusVIsible()
        {
            return Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(_dbContext.SystemMenus.Where(p => p.IsVisible).OrderBy(p => p.Sequence).ToList());
        }

        /// <summary>
        /// Every privilege with its menu and type (1: the page itself, 2: an action on it).
        /// </summary>
        public List<SecurityPrivilegeModel> GetAllSecurityPrivileges()
        {
            return _dbContext.SecurityPrivileges.OrderBy(p => p.ID).ToList().Select(p => new SecurityPrivilegeModel
            {
                ID = p.ID,
                DescriptionAR = p.DescriptionAR,
                DescriptionEN = p.DescriptionEN,
                SystemMenuCode = p.SystemMenuCode.GetValueOrDefault(),
                PrivilegeType = p.PrivilegeType.GetValueOrDefault()
            }).ToList();
        }

        /// <summary>
        /// The visible main menus in their order: the screens' groups to which modules give pages.
        /// </summary>
        public List<SystemMenuModel> GetSystemMenusForAppModuel()
        {
            return Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(_dbContext.SystemMenus
                .Where(p => p.IsVisible && p.ParentID == null).OrderBy(p => p.Sequence).ToList());
        }

        /// <summary>
        /// The privileges of the pages that belong to the module (SystemMenuModule).
        /// </summary>
        public List<SecurityPrivilegeModel> GetSecurityPrivilegesByModuel(int appModuleCode)
        {
            return DapperDataLayer.Query<SecurityPrivilegeModel>(ConnectionString,
                    "SELECT p.[ID], p.[DescriptionAR], p.[DescriptionEN], ISNULL(p.[SystemMenuCode], 0) AS [SystemMenuCode], ISNULL(p.[PrivilegeType], 0) AS [PrivilegeType] " +
                    "FROM [dbo].[SecurityPrivilege] p INNER JOIN [dbo].[SystemMenuModule] m ON m.[SystemMenuCode] = p.[SystemMenuCode] " +
                    "WHERE m.[AppModuleCode] = @AppModuleCode ORDER BY p.[SystemMenuCode], p.[ID]",
                    new Dictionary<string, object> { { "AppModuleCode", appModuleCode } })
                .ToList();
        }

        /// <summary>
        /// Takes the privilege from the group; a code that is not a number is ignored.
        /// </summary>
        public void ClearGroupPrivilage(string privilegeCode, int securityGroupCode)
        {
            if (!int.TryParse(privilegeCode, out int privilegeId))
            {
                return;
            }
            var details = _dbContext.SecurityGroupDetails.Where(p => p.SecurityGroupID == securityGroupCode && p.PrivilegeID == privilegeId).ToList();
            _dbContext.SecurityGroupDetails.RemoveRange(details);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Gives the privilege to the group unless it has it; a code that is not a number is ignored.
        /// </summary>
        public void AddGroupPrivilege(int securityGroupCode, string privilegeCode, DateTime creationDate, int createdBy)
        {
            if (!int.TryParse(privilegeCode, out int privilegeId)
                || _dbContext.SecurityGroupDetails.Any(p => p.SecurityGroupID == securityGroupCode && p.PrivilegeID == privilegeId))
            {
                return;
            }
            _dbContext.SecurityGroupDetails.Add(new SecurityGroupDetail
            {
                SecurityGroupID = securityGroupCode,
                PrivilegeID = privilegeId,
                CreationDate = creationDate,
                CreatedBy = createdBy
            });
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Takes the privilege from the user's own privileges; a code that is not a number is ignored.
        /// </summary>
        public void ClearUserPrivilage(string privilegeCode, int securityUserCode)
        {
            if (!int.TryParse(privilegeCode, out int privilegeId))
            {
                return;
            }
            var details = _dbContext.SecurityUserDetails.Where(p => p.SecurityUserID == securityUserCode && p.PrivilegeID == privilegeId).ToList();
            _dbContext.SecurityUserDetails.RemoveRange(details);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Gives the privilege to the user unless the user or the user's group has it; a code that
        /// is not a number is ignored.
        /// </summary>
        public void AddUserPrivilege(int securityGroupCode, string privilegeCode, int securityUserCode, DateTime creationDate, int createdBy)
        {
            if (!int.TryParse(privilegeCode, out int privilegeId)
                || _dbContext.SecurityGroupDetails.Any(p => p.SecurityGroupID == securityGroupCode && p.PrivilegeID == privilegeId)
                || _dbContext.SecurityUserDetails.Any(p => p.SecurityUserID == securityUserCode && p.PrivilegeID == privilegeId))
            {
                return;
            }
            _dbContext.SecurityUserDetails.Add(new SecurityUserDetail
            {
                SecurityUserID = securityUserCode,
                PrivilegeID = privilegeId,
                CreationDate = creationDate,
                CreatedBy = createdBy
            });
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// The privileges the group holds (SecurityGroupDetail), with the group's name.
        /// </summary>
        public List<SecurityGroupDetailModel> GetSecurityGroupDetail(int securityGroupCode)
        {
            return _dbContext.SecurityGroupDetails.Where(p => p.SecurityGroupID == securityGroupCode)
                .Select(p => new SecurityGroupDetailModel { SecurityGroupID = p.SecurityGroupID, PrivilegeID = p.PrivilegeID, GroupName = p.SecurityGroup.Name })
                .ToList();
        }

        /// <summary>
        /// The privileges the group holds, with their pages.
        /// </summary>
        public List<SecurityPrivilegeModel> GetSecurityGroupPrivileges(int securityGroupCode)
        {
            List<int> privileges = _dbContext.SecurityGroupDetails.Where(p => p.SecurityGroupID == securityGroupCode).Select(p => p.PrivilegeID).ToList();
            return GetAllSecurityPrivileges().Where(p => privileges.Contains(p.ID)).ToList();
        }

        /// <summary>
        /// The privileges the user holds: the user's own and those of the group.
        /// </summary>
        public List<SecurityPrivilegeModel> GetSecurityUserPrivileges(int securityUserCode, int securityGroupCode)
        {
            List<int> privileges = _dbContext.SecurityUserDetails.Where(p => p.SecurityUserID == securityUserCode).Select(p => p.PrivilegeID)
                .Union(_dbContext.SecurityGroupDetails.Where(p => p.SecurityGroupID == securityGroupCode).Select(p => p.PrivilegeID))
                .ToList();
            return GetAllSecurityPrivileges().Where(p => privileges.Contains(p.ID)).ToList();
        }

        /// <summary>
        /// The main menus (modules) of the screens the user may open, to choose whose privileges to set.
        /// </summary>
        public List<SystemMenuModel> GetSystemMenusForPrivilege(int securityUserCode)
        {
            return Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(GetUserMenus(securityUserCode).Where(p => p.ParentID == null).OrderBy(p => p.Sequence).ToList());
        }

        public SecurityGroupModel GetSecurityGroup(int securityGroupCode)
        {
            using (var securityGroupRepository = new SecurityGroupRepository(ConnectionString, LanguageId))
            {
                return securityGroupRepository.GetById(securityGroupCode);
            }
        }

        /// <summary>
        /// The visible pages (sub menus) in their order, to filter the audit log by page.
        /// </summary>
        public List<SystemMenuModel> GetSystemMenusForSearch()
        {
            return Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(_dbContext.SystemMenus
                .Where(p => p.IsVisible && p.ParentID != null).OrderBy(p => p.Sequence).ToList());
        }

        /// <summary>
        /// The names of the branch database's tables, in order, to filter the audit log by table.
        /// </summary>
        public List<string> GetTableNames()
        {
            return DapperDataLayer.Query<string>(ConnectionString,
                "SELECT [TABLE_NAME] FROM [INFORMATION_SCHEMA].[TABLES] WHERE [TABLE_TYPE] = 'BASE TABLE' ORDER BY [TABLE_NAME]").ToList();
        }

        /// <summary>
        /// The pages the user may open: the sub menus of the user's privileges in licensed modules.
        /// </summary>
        public List<SystemMenuModel> GetSystemMenusForUser(int securityUserCode)
        {
            return Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(GetUserMenus(securityUserCode).Where(p => p.ParentID != null).ToList());
        }

        /// <summary>
        /// The main menus under which the user may open at least one page.
        /// </summary>
        public List<SystemMenuModel> GetSystemMenusContainSupMenueForUser(int securityUserCode)
        {
            List<SystemMenu> menus = GetUserMenus(securityUserCode);
            var parents = new HashSet<int>(menus.Where(p => p.ParentID != null).Select(p => p.ParentID.Value));
            return Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(menus.Where(p => p.ParentID == null && parents.Contains(p.SystemMenuCode)).ToList());
        }

        /// <summary>
        /// The pages the user may open, each marked IsFavorite when it is one of the user's
        /// favourites; favourites first, in the user's order.
        /// </summary>
        public List<SystemMenuModel> GetSystemMenusWithFavorites(int securityUserCode)
        {
            List<int> favorites = GetFavoriteMenuCodes(securityUserCode);
            List<SystemMenuModel> menus = GetSystemMenusForUser(securityUserCode);
            menus.ForEach(p => p.IsFavorite = p.SystemMenuCode.HasValue && favorites.Contains(p.SystemMenuCode.Value));
            return menus.OrderBy(p => p.IsFavorite ? favorites.IndexOf(p.SystemMenuCode.Value) : int.MaxValue).ThenBy(p => p.Sequence).ToList();
        }

        /// <summary>
        /// The user's favourite pages as the session keeps them: their codes in order, comma separated.
        /// </summary>
        public string GetUserFavoriteMenus(int securityUserCode)
        {
            return string.Join(",", GetFavoriteMenuCodes(securityUserCode));
        }

        /// <summary>
        /// Adds the page to the user's favourites at the given place, or removes it when it is one.
        /// </summary>
        public void UpdateFavoritePage(int systemMenuCode, int orderNo, int securityUserCode)
        {
            var favorites = _dbContext.Set<SecurityUserFavoriteMenu>();
            var favorite = favorites.FirstOrDefault(p => p.SecurityUserCode == securityUserCode && p.SystemMenuCode == systemMenuCode && !p.IsMobile);
            if (favorite == null)
            {
                favorites.Add(new SecurityUserFavoriteMenu { SecurityUserCode = securityUserCode, SystemMenuCode = systemMenuCode, OrderNo = orderNo, IsMobile = false });
            }
            else
            {
                favorites.Remove(favorite);
            }
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Saves the user's default page, the selected favourite pages and e-mail notifications and
        /// the default page under each main menu, replacing the ones kept before.
        /// </summary>
        public void SaveUserSettings(UserSettingsModel model)
        {
            using (var transaction = _dbContext.Database.BeginTransaction())
            {
                var user = _dbContext.SecurityUsers.Single(p => p.SecurityUserCode == model.SecurityUserCode);
                user.DefaultMenuCode = model.DefaultMenuCode;

                var favorites = _dbContext.Set<SecurityUserFavoriteMenu>();
                favorites.RemoveRange(favorites.Where(p => p.SecurityUserCode == model.SecurityUserCode && !p.IsMobile));
                favorites.AddRange((model.UserFavoriteMenus ?? new List<SecurityUserFavoriteMenuModel>()).Where(p => p.IsSelected)
                    .Select(p => new SecurityUserFavoriteMenu { SecurityUserCode = model.SecurityUserCode, SystemMenuCode = p.SystemMenuCode, OrderNo = p.OrderNo, IsMobile = false }));

                var notifications = _dbContext.Set<SecurityUserEmailNotification>();
                notifications.RemoveRange(notifications.Where(p => p.SecurityUserCode == model.SecurityUserCode));
                notifications.AddRange((model.UserEmailNotifications ?? new List<SecurityUserEmailNotificationModel>()).Where(p => p.IsSelected)
                    .Select(p => new SecurityUserEmailNotification { SecurityUserCode = model.SecurityUserCode, EmailTemplateTypeCode = p.EmailTemplateTypeCode }));

                _dbContext.SaveChanges();

                _dbContext.Database.ExecuteSqlCommand("DELETE FROM [dbo].[SecurityUserDefaultPage] WHERE [SecurityUserCode] = @p0", model.SecurityUserCode);
                foreach (var page in (model.DefaultPagesForParentMenu ?? new List<SecurityUserDefaultPageModel>()).Where(p => p.SystemMenuCode.HasValue))
                {
                    _dbContext.Database.ExecuteSqlCommand(
                        "INSERT INTO [dbo].[SecurityUserDefaultPage] ([SecurityUserCode], [ParentMenuCode], [SystemMenuCode]) VALUES (@p0, @p1, @p2)",
                        model.SecurityUserCode, page.ParentMenuCode, page.SystemMenuCode.Value);
                }

                transaction.Commit();
                OperationResult = 1;
            }
        }

        /// <summary>
        /// The menus (main and sub) the user may open, as the menu board lists them; with a filter,
        /// those whose English or Arabic name contains it.
        /// </summary>
        public List<SystemMenuModel> GetSystemMenusForBoard(int securityUserCode, string filter = null)
        {
            IEnumerable<SystemMenu> menus = GetUserMenus(securityUserCode);
            if (!string.IsNullOrWhiteSpace(filter))
            {
                string text = filter.Trim();
                menus = menus.Where(p => (p.Name ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
                                         || (p.Arabic_Name ?? string.Empty).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            return Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(menus.ToList());
        }

        /// <summary>
        /// The menu the privileges belong to (the first of them that has one); 0 when none has.
        /// </summary>
        public int GetSystemMenuCode(int[] securityPrivilegeIds)
        {
            return _dbContext.SecurityPrivileges
                .Where(p => securityPrivilegeIds.Contains(p.ID) && p.SystemMenuCode != null)
                .OrderBy(p => p.ID)
                .Select(p => p.SystemMenuCode.Value)
                .FirstOrDefault();
        }

        private List<int> GetFavoriteMenuCodes(int securityUserCode)
        {
            return _dbContext.Set<SecurityUserFavoriteMenu>()
                .Where(p => p.SecurityUserCode == securityUserCode && !p.IsMobile)
                .OrderBy(p => p.OrderNo).Select(p => p.SystemMenuCode).ToList();
        }

        /// <summary>
        /// The visible menus of the user's privileges in the modules the branch has licensed
        /// (AppModules.IsLicensed), with the menus above them.
        /// </summary>
        private List<SystemMenu> GetUserMenus(int securityUserCode)
        {
            List<int> privileges = GetUserPrivileges(securityUserCode);
            List<int> privilegedMenus = _dbContext.SecurityPrivileges
                .Where(p => privileges.Contains(p.ID) && p.SystemMenuCode != null)
                .Select(p => p.SystemMenuCode.Value).Distinct().ToList();
            Dictionary<SystemModules, bool> modulesLicenses = _dbContext.AppModules.ToList()
                .ToDictionary(p => (SystemModules)p.AppModuleCode, p => p.IsLicensed);
            ILookup<int, int> menuModules = GetAllMenuModules().ToLookup(p => p.SystemMenuCode, p => p.AppModuleCode);
            return FilterUserMenus(_dbContext.SystemMenus.Where(p => p.IsVisible).ToList(), privilegedMenus, menuModules, modulesLicenses);
        }

        #endregion

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed && disposing)
            {
                _dbContext.Dispose();
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    

        /// <summary>
        /// Every user type (UserType), by code.
        /// </summary>
        public List<Models.WorkFlow.UserTypeModel> GetAllUserType()
        {
            return DapperDataLayer.Query<Models.WorkFlow.UserTypeModel>(ConnectionString,
                    "SELECT [UserTypeCode], [Name], [Arabic_Name] FROM [dbo].[UserType] ORDER BY [UserTypeCode]",
                    new Dictionary<string, object>()).ToList();
        }
    }
}
