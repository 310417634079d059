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

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
