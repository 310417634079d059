using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using DAL.Common;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The security groups of a branch database, as the privilege screens list them.
    /// </summary>
    public class SecurityGroupRepository : BaseRepository, IDisposable
    {
        private readonly CommonEntities _dbContext;
        private bool _disposed;

        public SecurityGroupRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        /// <summary>
        /// The groups a user may hand out privileges to: a user of a default group sees every group,
        /// any other user sees the groups that are not default ones.
        /// </summary>
        public List<SecurityGroupModel> GetAll(int securityUserCode)
        {
            bool inDefaultGroup = _dbContext.SecurityUsers
                .Where(p => p.SecurityUserCode == securityUserCode)
                .Select(p => p.SecurityGroup.IsDefault)
                .FirstOrDefault();
            var groups = _dbContext.SecurityGroups.Where(p => inDefaultGroup || !p.IsDefault);
            return groups.OrderBy(p => p.SecurityGroupCode).ToList().Select(ToModel).ToList();
        }

        /// <summary>
        /// Every group of the branch, in code order.
        /// </summary>
        public List<SecurityGroupModel> GetAll()
        {
            return _dbContext.SecurityGroups.OrderBy(p => p.SecurityGroupCode).ToList().Select(ToModel).ToList();
        }

        /// <summary>
        /// The codes of the groups these users belong to, each once.
        /// </summary>
        public List<int> GetGroupsBySecurityUserList(List<int> securityUserCodes)
        {
            return _dbContext.SecurityUsers.Where(p => securityUserCodes.Contains(p.SecurityUserCode))
                .Select(p => p.SecurityGroupCode).Distinct().ToList();
        }

        /// <summary>
        /// Throws when no group has this code.
        /// </summary>
        public SecurityGroupModel GetById(int securityGroupCode)
        {
            return ToModel(_dbContext.SecurityGroups.Single(p => p.SecurityGroupCode == securityGroupCode));
        }

        /// <summary>
        /// One page of the groups the user may see (as GetAll), those whose name contains the
        /// quick-search text when one is given.
        /// </summary>
        public PagingResult<SecurityGroupModel> GetAll(QuickSearchModel search, int securityUserCode, PagingRequest pagingRequest)
        {
            IEnumerable<SecurityGroupModel> groups = GetAll(securityUserCode);
            if (search != null && search.IsQuickSearch && !string.IsNullOrWhiteSpace(search.SrchQuickSearch))
            {
                string text = search.SrchQuickSearch.Trim();
                groups = groups.Where(p => (p.Name ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
                    || (p.Arabic_Name ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            }
            return groups.AsQueryable().ToPagingResult(pagingRequest);
        }

        public List<SecurityGroupModel> GetSecurityGroups(int securityUserCode)
        {
            return GetAll(securityUserCode);
        }

        /// <summary>
        /// Whether another group is the default one already.
        /// </summary>
        public bool CheckDefaultGroup(SecurityGroupModel model)
        {
            return _dbContext.SecurityGroups.Any(p => p.IsDefault && p.SecurityGroupCode != model.SecurityGroupCode);
        }

        /// <summary>
        /// Whether another group is for one of the same job levels together with one of the same
        /// general types.
        /// </summary>
        public bool CheckDuplicatedSecurityGroupLevelAndGenralType(SecurityGroupModel model)
        {
            if (model.LevelCodes == null || model.GeneralTypeCodes == null || !model.LevelCodes.Any() || !model.GeneralTypeCodes.Any())
            {
                return false;
            }
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT COUNT(1) FROM [dbo].[SecurityGroupLevel] l INNER JOIN [dbo].[SecurityGroupGeneralType] g ON g.[SecurityGroupCode] = l.[SecurityGroupCode] " +
                "WHERE l.[SecurityGroupCode] <> @SecurityGroupCode AND l.[LevelCode] IN @LevelCodes AND g.[GeneralTypeCode] IN @GeneralTypeCodes",
                new Dictionary<string, object>
                {
                    { "SecurityGroupCode", model.SecurityGroupCode ?? 0 },
                    { "LevelCodes", model.LevelCodes },
                    { "GeneralTypeCodes", model.GeneralTypeCodes }
                }) > 0;
        }

        /// <summary>
        /// Adds the group with its levels and general types and returns its code.
        /// </summary>
        public int Add(SecurityGroupModel model)
        {
            var group = new SecurityGroup { Name = model.Name, Arabic_Name = model.Arabic_Name, IsDefault = model.IsDefault, IsEditable = model.IsEditable };
            _dbContext.SecurityGroups.Add(group);
            OperationResult = _dbContext.SaveChanges();
            SaveLevelsAndGeneralTypes(group.SecurityGroupCode, model);
            return group.SecurityGroupCode;
        }

        public void Edit(SecurityGroupModel model)
        {
            var group = _dbContext.SecurityGroups.Single(p => p.SecurityGroupCode == model.SecurityGroupCode);
            group.Name = model.Name;
            group.Arabic_Name = model.Arabic_Name;
            group.IsDefault = model.IsDefault;
            group.IsEditable = model.IsEditable;
            _dbContext.SaveChanges();
            SaveLevelsAndGeneralTypes(group.SecurityGroupCode, model);
            // Saving the same values again changes no row and still counts as success.
            OperationResult = 1;
        }

        /// <summary>
        /// Deletes the group with its privileges, levels and general types. OperationResult is
        /// CannotDeleteDefaultGroup for the default group and RelatedToOtherRecs while users
        /// belong to it; nothing is deleted then.
        /// </summary>
        public void Delete(int securityGroupCode)
        {
            var group = _dbContext.SecurityGroups.Single(p => p.SecurityGroupCode == securityGroupCode);
            if (group.IsDefault)
            {
                OperationResult = OperationReturnValues.CannotDeleteDefaultGroup;
                return;
            }
            if (_dbContext.SecurityUsers.Any(p => p.SecurityGroupCode == securityGroupCode))
            {
                OperationResult = OperationReturnValues.RelatedToOtherRecs;
                return;
            }
            DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[SecurityGroupLevel] WHERE [SecurityGroupCode] = @SecurityGroupCode; " +
                "DELETE FROM [dbo].[SecurityGroupGeneralType] WHERE [SecurityGroupCode] = @SecurityGroupCode",
                new Dictionary<string, object> { { "SecurityGroupCode", securityGroupCode } });
            _dbContext.SecurityGroupDetails.RemoveRange(_dbContext.SecurityGroupDetails.Where(p => p.SecurityGroupID == securityGroupCode).ToList());
            _dbContext.SecurityGroups.Remove(group);
            OperationResult = _dbContext.SaveChanges();
        }

        private void SaveLevelsAndGeneralTypes(int securityGroupCode, SecurityGroupModel model)
        {
            var parameters = new Dictionary<string, object> { { "SecurityGroupCode", securityGroupCode } };
            DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[SecurityGroupLevel] WHERE [SecurityGroupCode] = @SecurityGroupCode; " +
                "DELETE FROM [dbo].[SecurityGroupGeneralType] WHERE [SecurityGroupCode] = @SecurityGroupCode", parameters);
            foreach (byte levelCode in (model.LevelCodes ?? new List<byte>()).Distinct())
            {
                DapperDataLayer.Execute(ConnectionString, "INSERT INTO [dbo].[SecurityGroupLevel] ([SecurityGroupCode], [LevelCode]) VALUES (@SecurityGroupCode, @Code)",
                    new Dictionary<string, object>(parameters) { { "Code", levelCode } });
            }
            foreach (byte generalTypeCode in (model.GeneralTypeCodes ?? new List<byte>()).Distinct())
            {
                DapperDataLayer.Execute(ConnectionString, "INSERT INTO [dbo].[SecurityGroupGeneralType] ([SecurityGroupCode], [GeneralTypeCode]) VALUES (@SecurityGroupCode, @Code)",
                    new Dictionary<string, object>(parameters) { { "Code", generalTypeCode } });
            }
        }

        private static SecurityGroupModel ToModel(SecurityGroup group)
        {
            return new SecurityGroupModel
            {
                SecurityGroupCode = group.SecurityGroupCode,
                Name = group.Name,
                Arabic_Name = group.Arabic_Name,
                IsDefault = group.IsDefault,
                IsEditable = group.IsEditable
            };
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
