using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.Base45;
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
        /// The licensed modules that have e-mail types, for choosing the level templates by module.
        /// </summary>
        public List<AppModuleModel> GetLicensedAppModulesForEmailTemplate(int securityUserCode)
        {
            List<int> modules = DapperDataLayer.Query<int>(ConnectionString, "SELECT DISTINCT [AppModuleCode] FROM [dbo].[EmailTemplateType]").ToList();
            return GetLicensedAppModules().Where(p => modules.Contains(p.AppModuleCode)).ToList();
        }

        /// <summary>
        /// The modules whose transactions post to the general ledger (AppModules.IntegrateWithLedger), by code.
        /// </summary>
        public List<AppModuleModel> GetAppModuleIntegrateWithLedger()
        {
            return DapperDataLayer.Query<AppModuleModel>(ConnectionString,
                    "SELECT [AppModuleCode], [Name], [Arabic_Name], [IsLicensed] FROM [dbo].[AppModules] WHERE [IntegrateWithLedger] = 1 ORDER BY [AppModuleCode]",
                    new Dictionary<string, object>())
                .ToList();
        }

        /// <summary>
        /// Throws when no module has this code.
        /// </summary>
        public AppModuleModel GetById(int appModuleCode)
        {
            return Mapper.Map<AppModule, AppModuleModel>(_dbContext.AppModules.Single(p => p.AppModuleCode == appModuleCode));
        }

        /// <summary>
        /// Adds a module, unlicensed: its licence comes only from the client's licences.
        /// </summary>
        public void Add(AppModuleModel model)
        {
            _dbContext.AppModules.Add(new AppModule
            {
                AppModuleCode = model.AppModuleCode > 0 ? model.AppModuleCode : (_dbContext.AppModules.Select(p => (int?)p.AppModuleCode).Max() ?? 0) + 1,
                Name = model.Name,
                Arabic_Name = model.Arabic_Name,
                IsLicensed = false
            });
            OperationResult = _dbContext.SaveChanges();
        }

        /// <summary>
        /// Renames a module; its licence flag and number stay as the licences set them.
        /// </summary>
        public void Edit(AppModuleModel model)
        {
            var module = _dbContext.AppModules.Single(p => p.AppModuleCode == model.AppModuleCode);
            module.Name = model.Name;
            module.Arabic_Name = model.Arabic_Name;
            OperationResult = _dbContext.SaveChanges();
            if (OperationResult == 0)
            {
                OperationResult = 1;
            }
        }

        /// <summary>
        /// Takes the page out of the module (SystemMenuModule); a code that is not a number is ignored.
        /// </summary>
        public void ClearSystemMenuModule(string systemMenuCode, int appModuleCode)
        {
            if (!int.TryParse(systemMenuCode, out int menuCode))
            {
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "DELETE FROM [dbo].[SystemMenuModule] WHERE [SystemMenuCode] = @SystemMenuCode AND [AppModuleCode] = @AppModuleCode",
                new Dictionary<string, object> { { "SystemMenuCode", menuCode }, { "AppModuleCode", appModuleCode } });
        }

        /// <summary>
        /// Puts the page in the module unless it is there; a code that is not a number is ignored.
        /// </summary>
        public void AddSystemMenuModule(int appModuleCode, string systemMenuCode)
        {
            if (!int.TryParse(systemMenuCode, out int menuCode))
            {
                return;
            }
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "IF NOT EXISTS (SELECT 1 FROM [dbo].[SystemMenuModule] WHERE [SystemMenuCode] = @SystemMenuCode AND [AppModuleCode] = @AppModuleCode) " +
                "INSERT INTO [dbo].[SystemMenuModule] ([SystemMenuCode], [AppModuleCode]) VALUES (@SystemMenuCode, @AppModuleCode)",
                new Dictionary<string, object> { { "SystemMenuCode", menuCode }, { "AppModuleCode", appModuleCode } });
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
