/*
 * Reads and writes security user rows through one LicenseEntities context that the constructor
 * creates and Dispose releases, mapping between the SecurityUser entity and SecurityUserModel with
 * two private helpers. Passwords go through EncryptionManager.Encrypt in Add and Edit and through
 * Decrypt in GetById, and login checks them with EncryptionManager.Verify. Edit and Delete refuse
 * the user named "daltato" and report through the inherited OperationResult: 0 means refused, 1 or
 * more means done. ValidateSecurityUser is a separate duplicate check on email and user name,
 * apart from the write methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using Models.Base;
using DAL.License;
using Models.License;

namespace BLL.License
{
    public class SecurityUserRepository : BaseRepository, IRepository<SecurityUserModel, int>, IDisposable
    {
        private bool _disposed;

        /// <summary>
        /// Owned by this repository, so Dispose(true) is what releases it.
        /// </summary>
        private readonly LicenseEntities _dbContext;

        public SecurityUserRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new LicenseEntities(connectionString);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _dbContext.Dispose();
                }

            }
            // Set outside the check, so a second Dispose call skips the context entirely.
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public List<SecurityUserModel> GetAll()
        {
            return _dbContext.SecurityUsers.Select(p => new SecurityUserModel
            {
                SecurityUserCode = p.SecurityUserCode,
                Name = p.Name,
                Arabic_Name = p.Arabic_Name,
                Email = p.Email,
                UserName = p.UserName
            }).ToList();
        }

        public SecurityUserModel GetById(int id)
        {
            // Single throws when no row, or more than one row, has this code.
            SecurityUser obj = _dbContext.SecurityUsers.Single(x => x.SecurityUserCode == id);
            obj.Password = EncryptionManager.Decrypt(obj.Password);
            return MappSecurityUserModel(obj);
        }

        public int Add(SecurityUserModel model)
        {
            model.Password = EncryptionManager.Encrypt(model.Password);
            SecurityUser toAdd = MappSecurityUser(model);

            _dbContext.SecurityUsers.Add(toAdd);
            // Add returns the SaveChanges count, so 1 means the new row was written.
            OperationResult = _dbContext.SaveChanges();
            return OperationResult;
        }

        public void Edit(SecurityUserModel model)
        {
            if (model.UserName != "daltato")
            {
                model.Password = EncryptionManager.Encrypt(model.Password);
                // Existing values are overwritten from the mapped model, including the newly
                // encrypted password and Lang reset to "ar".
                SecurityUser toModify = _dbContext.SecurityUsers.Single(p => p.SecurityUserCode == model.SecurityUserCode);
                _dbContext.Entry(toModify).CurrentValues.SetValues(MappSecurityUser(model));

                OperationResult = _dbContext.SaveChanges();
                // A save that changes nothing still reports 1, keeping 0 reserved for the
                // "daltato" refusal.
                if (OperationResult == 0) OperationResult = 1;
            }
            else
                OperationResult = 0;
        }

        public void Delete(int id)
        {
            // Looked up before the name check, so a missing id throws even though nothing would be
            // deleted.
            SecurityUser toDelete = _dbContext.SecurityUsers.Single(p => p.SecurityUserCode == id);
            if (toDelete.UserName != "daltato")
            {
                _dbContext.SecurityUsers.Remove(toDelete);
                OperationResult = _dbContext.SaveChanges();
                if (OperationResult == 0) OperationResult = 1;
            }
            else
                OperationResult = 0;
        }

        public int ValidateSecurityUser(SecurityUserModel model)
        {
            // Rows with the model's own code are excluded, so re-saving a user with its unchanged
            // email does not count as a clash. Email is checked first: if both email and user name
            // clash, the result is -1, not -2.
            if (_dbContext.SecurityUsers.Where(p => p.Email == model.Email && p.SecurityUserCode != model.SecurityUserCode).Any())
            {
                return -1;
            }

            if (_dbContext.SecurityUsers.Where(p => p.UserName == model.UserName && p.SecurityUserCode != model.SecurityUserCode).Any())
            {
                return -2;
            }

            return 1;


        }

        private static SecurityUser MappSecurityUser(SecurityUserModel securityUser)
        {
            return new SecurityUser
            {
                SecurityUserCode = securityUser.SecurityUserCode.GetValueOrDefault(),
                Name = securityUser.Name,
                Arabic_Name = securityUser.Arabic_Name,
                UserName = securityUser.UserName,
                Email = securityUser.Email,
                IsActive = securityUser.IsActive,
                IsAdmin = securityUser.IsAdmin,
                Password = securityUser.Password,
                Lang = "ar"
            };
        }

        private static SecurityUserModel MappSecurityUserModel(SecurityUser securityUser)
        {
            return new SecurityUserModel
            {
                SecurityUserCode = securityUser.SecurityUserCode,
                Name = securityUser.Name,
                Arabic_Name = securityUser.Arabic_Name,
                UserName = securityUser.UserName,
                Email = securityUser.Email,
                IsActive = securityUser.IsActive.Value,
                IsAdmin = securityUser.IsAdmin.Value,
                Password = securityUser.Password,
                PasswordConfirm = securityUser.Password
            };
        }

        public SecurityUserModel login(SecurityUserModel loggedUser)
        {
            // The stored UserName must equal the lowercased input, and only active rows qualify;
            // SingleOrDefault throws if two active rows share it.
            SecurityUser row = _dbContext.SecurityUsers.SingleOrDefault(x => x.IsActive.Value && x.UserName == loggedUser.UserName.ToLower());
            if (row != null && EncryptionManager.Verify(row.Password, loggedUser.Password))
            {
                // The returned model carries no password or email, only what a signed-in session
                // reads.
                return new SecurityUserModel
                {
                    UserName = row.UserName,
                    SecurityUserCode = row.SecurityUserCode,
                    Lang = row.Lang,
                    Name = row.Name,
                    Arabic_Name = row.Arabic_Name,
                    IsAdmin = row.IsAdmin.Value
                };
            }
            else
                return null;
        }
    }
}
