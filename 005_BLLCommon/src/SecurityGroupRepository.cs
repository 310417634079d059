using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Common;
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
