/*
 * Reads and writes password policies through one Entity Framework context that the repository
 * owns, and maps entities to models with AutoMapper for the reads. Add and Edit both copy the rule
 * fields through CopyRules and differ only in the audit fields they set. Each write leaves the
 * SaveChanges result in OperationResult. Dispose must be called to release the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.Common;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The password policies a security group can follow: the length a password must reach and
    /// whether it must hold letters, numbers and symbols.
    /// </summary>
    public class PasswordPolicyRepository : BaseRepository, IDisposable
    {
        /// <summary>
        /// This is created in the constructor and used by every method, and only Dispose releases
        /// it.
        /// </summary>
        private readonly CommonEntities _dbContext;
        private bool _disposed;

        public PasswordPolicyRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        public List<PasswordPolicyModel> GetAll()
        {
            return Map(_dbContext.PasswordPolicies.OrderBy(p => p.PasswordPolicyCode).ToList());
        }

        /// <summary>
        /// A quick search keeps the policies whose English or Arabic name contains the text.
        /// </summary>
        public List<PasswordPolicyModel> GetAll(QuickSearchModel search)
        {
            var policies = _dbContext.PasswordPolicies.AsQueryable();
            // A null search, one that is not a quick search, or blank text leaves the query
            // unfiltered, so every policy is returned.
            if (search != null && search.IsQuickSearch && !string.IsNullOrWhiteSpace(search.SrchQuickSearch))
            {
                string text = search.SrchQuickSearch.Trim();
                // The text is trimmed and captured before ToList, so the filter runs as part of
                // the database query. For example, " Strong " matches names containing "Strong".
                policies = policies.Where(p => p.Name.Contains(text) || p.Arabic_Name.Contains(text));
            }
            return Map(policies.OrderBy(p => p.PasswordPolicyCode).ToList());
        }

        /// <summary>
        /// Throws when no policy has this code.
        /// </summary>
        public PasswordPolicyModel GetById(int passwordPolicyCode)
        {
            return Mapper.Map<PasswordPolicy, PasswordPolicyModel>(_dbContext.PasswordPolicies.Single(p => p.PasswordPolicyCode == passwordPolicyCode));
        }

        /// <summary>
        /// Returns the new policy's code.
        /// </summary>
        public int Add(PasswordPolicyModel model)
        {
            // Only the creation audit fields are set here. The rule fields come from CopyRules,
            // and the key is left to the database.
            var policy = new PasswordPolicy { CreatedBy = model.CreatedBy, CreationDate = model.CreationDate };
            CopyRules(model, policy);
            _dbContext.PasswordPolicies.Add(policy);
            OperationResult = _dbContext.SaveChanges();
            // This is read after SaveChanges, once the context has filled in the key the database
            // generated for the new row.
            return policy.PasswordPolicyCode;
        }

        public void Edit(PasswordPolicyModel model)
        {
            var policy = _dbContext.PasswordPolicies.Single(p => p.PasswordPolicyCode == model.PasswordPolicyCode);
            CopyRules(model, policy);
            policy.ModifiedBy = model.ModifiedBy;
            policy.ModificationDate = model.ModificationDate;
            OperationResult = _dbContext.SaveChanges();
            // SaveChanges returns 0 when the model holds the same values as the stored row, so an
            // edit that changes nothing is still reported as success.
            if (OperationResult == 0)
            {
                OperationResult = Result.Successfull;
            }
        }

        /// <summary>
        /// A policy that a security group still follows is kept, and the delete fails.
        /// </summary>
        public void Delete(int passwordPolicyCode)
        {
            // The group check comes first, so a policy in use yields Result.Failed without being
            // loaded. A code that no group uses and no policy has makes Single throw.
            if (_dbContext.SecurityGroups.Any(p => p.PasswordPolicyCode == passwordPolicyCode))
            {
                OperationResult = Result.Failed;
                return;
            }
            var policy = _dbContext.PasswordPolicies.Single(p => p.PasswordPolicyCode == passwordPolicyCode);
            _dbContext.PasswordPolicies.Remove(policy);
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Copies the name and rule fields that Add and Edit share. The audit fields stay with the
        /// callers.
        /// </summary>
        private static void CopyRules(PasswordPolicyModel model, PasswordPolicy policy)
        {
            policy.Name = model.Name;
            policy.Arabic_Name = model.Arabic_Name;
            policy.SecurityPasswordCount = model.SecurityPasswordCount;
            policy.SecurityPasswordCharacters = model.SecurityPasswordCharacters;
            policy.SecurityPasswordNumber = model.SecurityPasswordNumber;
            policy.SecurityPasswordSymbols = model.SecurityPasswordSymbols;
        }

        private static List<PasswordPolicyModel> Map(List<PasswordPolicy> policies)
        {
            return Mapper.Map<List<PasswordPolicy>, List<PasswordPolicyModel>>(policies);
        }

        /// <summary>
        /// The context is disposed only once, and only when disposing is true. A call with
        /// disposing false just sets the flag.
        /// </summary>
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
