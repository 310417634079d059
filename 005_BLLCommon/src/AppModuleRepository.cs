using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.Common;
using Models.Base;
using Models.Common;
using Models.DALTATOWebClients;

namespace BLL.Common
{
    /// <summary>
    /// The application's modules on a branch database and whether the branch is licensed for
    /// each. The licence flags are copied here from the client database's licences; nothing here
    /// decides them.
    /// </summary>
    public class AppModuleRepository : BaseRepository, IDisposable
    {
        private readonly CommonEntities _dbContext;
        private bool _disposed;

        public AppModuleRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        public List<AppModuleModel> GetAll()
        {
            return Mapper.Map<List<AppModule>, List<AppModuleModel>>(_dbContext.AppModules.OrderBy(p => p.AppModuleCode).ToList());
        }

        /// <summary>
        /// Every module with its licence flag; the site keeps these as its module licences.
        /// </summary>
        public List<AppModuleModel> GetAppModules()
        {
            return GetAll();
        }

        public List<AppModuleModel> GetLicensedAppModules()
        {
            return Mapper.Map<List<AppModule>, List<AppModuleModel>>(_dbContext.AppModules.Where(p => p.IsLicensed).OrderBy(p => p.AppModuleCode).ToList());
        }

        /// <summary>
        /// Throws when no module has this code.
        /// </summary>
        public AppModuleModel GetById(int appModuleCode)
        {
            return Mapper.Map<AppModule, AppModuleModel>(_dbContext.AppModules.Single(p => p.AppModuleCode == appModuleCode));
        }

        /// <summary>
        /// Copies the client's module licences onto the branch's modules; modules the list does not
        /// name keep their flags.
        /// </summary>
        public void UpdateAppModulesLicenses(List<AppModuleClientModel> moduleLicenses)
        {
            CopyLicenses(moduleLicenses);
        }

        /// <summary>
        /// Copies the branch's own module licences onto its modules.
        /// </summary>
        public void UpdateAppModuleBranchLLicenses(List<AppModuleClientModel> moduleLicenses)
        {
            CopyLicenses(moduleLicenses);
        }

        private void CopyLicenses(List<AppModuleClientModel> moduleLicenses)
        {
            var modules = _dbContext.AppModules.ToList();
            foreach (var license in moduleLicenses ?? new List<AppModuleClientModel>())
            {
                var module = modules.SingleOrDefault(p => p.AppModuleCode == license.AppModuleCode);
                if (module != null)
                {
                    module.IsLicensed = license.IsLicensed;
                    module.LicenseNumber = license.LicenseNumber;
                }
            }
            OperationResult = _dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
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
