using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BLL.Base;
using DAL.Base45;
using DAL.Common;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The application's pages and menus (SystemMenu). A page's ControllerName is "/controller" or
    /// "/area/controller"; the pages are looked up from the request's controller and action.
    /// </summary>
    public class SystemMenuRepository : BaseRepository, IDisposable
    {
        private readonly CommonEntities _dbContext;
        private bool _disposed;

        public SystemMenuRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        /// <summary>
        /// Every menu and page, by sequence.
        /// </summary>
        public System.Collections.Generic.List<SystemMenuModel> GetAll()
        {
            return Mapper.Map<System.Collections.Generic.List<SystemMenu>, System.Collections.Generic.List<SystemMenuModel>>(
                _dbContext.SystemMenus.OrderBy(p => p.Sequence).ThenBy(p => p.SystemMenuCode).ToList());
        }

        /// <summary>
        /// The page of the controller ("/area/controller", or a bare name such as "home") and
        /// action, ignoring case; null when there is none.
        /// </summary>
        public SystemMenuModel GetSystemMenu(string controllerName, string actionName)
        {
            string action = (actionName ?? string.Empty).ToLower();
            var menu = MenusOfController(controllerName)
                .Where(p => p.ActionName.ToLower() == action)
                .OrderBy(p => p.Sequence)
                .FirstOrDefault();
            return menu == null ? null : Mapper.Map<SystemMenu, SystemMenuModel>(menu);
        }

        /// <summary>
        /// The controller's own page, ignoring case: the one without an action or with Index
        /// first; null when the controller has no page.
        /// </summary>
        public SystemMenuModel GetSystemMenu(string controllerName)
        {
            var menu = MenusOfController(controllerName)
                .OrderBy(p => p.ActionName == null || p.ActionName == "" || p.ActionName.ToLower() == "index" ? 0 : 1)
                .ThenBy(p => p.Sequence)
                .FirstOrDefault();
            return menu == null ? null : Mapper.Map<SystemMenu, SystemMenuModel>(menu);
        }

        private IQueryable<SystemMenu> MenusOfController(string controllerName)
        {
            string name = (controllerName ?? string.Empty).ToLower();
            string withSlash = name.StartsWith("/") ? name : "/" + name;
            return _dbContext.SystemMenus.Where(p => p.ControllerName.ToLower() == name || p.ControllerName.ToLower() == withSlash);
        }

        /// <summary>
        /// The menu with the modules it belongs to (SystemMenuModule).
        /// </summary>
        public SystemMenuModel GetById(int systemMenuCode)
        {
            var model = Mapper.Map<SystemMenu, SystemMenuModel>(_dbContext.SystemMenus.Single(p => p.SystemMenuCode == systemMenuCode));
            model.SystemMenuModules = DapperDataLayer.Query<SystemMenuModuleModel>(ConnectionString,
                    "SELECT [SystemMenuCode], [AppModuleCode] FROM [dbo].[SystemMenuModule] WHERE [SystemMenuCode] = @SystemMenuCode",
                    new Dictionary<string, object> { { "SystemMenuCode", systemMenuCode } })
                .ToList();
            return model;
        }

        /// <summary>
        /// The menus of the modules, with the menus of additionalCodes (may be null), by sequence.
        /// </summary>
        public List<SystemMenuModel> GetSystemMenuByModuelDetails(List<int> appModuleCodes, List<int> additionalCodes)
        {
            List<int> menuCodes = DapperDataLayer.Query<int>(ConnectionString,
                    "SELECT DISTINCT [SystemMenuCode] FROM [dbo].[SystemMenuModule] WHERE [AppModuleCode] IN @AppModuleCodes",
                    new Dictionary<string, object> { { "AppModuleCodes", appModuleCodes } })
                .Union(additionalCodes ?? new List<int>())
                .ToList();
            return Mapper.Map<List<SystemMenu>, List<SystemMenuModel>>(_dbContext.SystemMenus
                .Where(p => menuCodes.Contains(p.SystemMenuCode)).OrderBy(p => p.Sequence).ThenBy(p => p.SystemMenuCode).ToList());
        }

        public List<SystemMenuModel> GetSystemMenuByListModuelDetails(List<int> appModuleCodes)
        {
            return GetSystemMenuByModuelDetails(appModuleCodes, null);
        }

        public List<SystemMenuModel> GetSystemMenuDetails()
        {
            return GetAll();
        }

        /// <summary>
        /// The highest sequence among the menus under the parent; 0 when it has none.
        /// </summary>
        public int GetSequence(int parentID)
        {
            return _dbContext.SystemMenus.Where(p => p.ParentID == parentID).Select(p => (int?)p.Sequence).Max() ?? 0;
        }

        /// <summary>
        /// Adds the menu under the next free code and returns it; its modules take the code, and
        /// are added with SystemMenuModuleCode.
        /// </summary>
        public int Add(SystemMenuModel model)
        {
            int systemMenuCode = (_dbContext.SystemMenus.Select(p => (int?)p.SystemMenuCode).Max() ?? 0) + 1;
            var entity = new SystemMenu { SystemMenuCode = systemMenuCode };
            CopyToEntity(model, entity);
            _dbContext.SystemMenus.Add(entity);
            OperationResult = _dbContext.SaveChanges();
            SetModulesMenuCode(model, systemMenuCode);
            return systemMenuCode;
        }

        /// <summary>
        /// Updates the menu and takes it out of its modules; the model's modules are then added
        /// with SystemMenuModuleCode.
        /// </summary>
        public void Edit(SystemMenuModel model)
        {
            int systemMenuCode = model.SystemMenuCode.GetValueOrDefault();
            var entity = _dbContext.SystemMenus.Single(p => p.SystemMenuCode == systemMenuCode);
            CopyToEntity(model, entity);
            _dbContext.SaveChanges();
            DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[SystemMenuModule] WHERE [SystemMenuCode] = @SystemMenuCode",
                new Dictionary<string, object> { { "SystemMenuCode", systemMenuCode } });
            SetModulesMenuCode(model, systemMenuCode);
            OperationResult = 1;
        }

        /// <summary>
        /// Puts the menu in the module, unless it is there already.
        /// </summary>
        public void SystemMenuModuleCode(int systemMenuCode, int appModuleCode)
        {
            DapperDataLayer.Execute(ConnectionString,
                "INSERT INTO [dbo].[SystemMenuModule] ([SystemMenuCode], [AppModuleCode]) SELECT @SystemMenuCode, @AppModuleCode " +
                "WHERE NOT EXISTS (SELECT 1 FROM [dbo].[SystemMenuModule] WHERE [SystemMenuCode] = @SystemMenuCode AND [AppModuleCode] = @AppModuleCode)",
                new Dictionary<string, object> { { "SystemMenuCode", systemMenuCode }, { "AppModuleCode", appModuleCode } });
        }

        private static void CopyToEntity(SystemMenuModel model, SystemMenu entity)
        {
            entity.Name = model.Name;
            entity.Arabic_Name = model.Arabic_Name;
            entity.ParentID = model.ParentID;
            entity.ControllerName = model.ControllerName;
            entity.ActionName = model.ActionName;
            entity.ImageURL = model.ImageURL;
            entity.HTTPMethod = model.HTTPMethod;
            entity.Sequence = model.Sequence.GetValueOrDefault();
            entity.IsVisible = model.IsVisible;
            entity.ShowInPrivilegePage = model.ShowInPrivilegePage;
        }

        private static void SetModulesMenuCode(SystemMenuModel model, int systemMenuCode)
        {
            model.SystemMenuModules = model.SystemMenuModules ?? new List<SystemMenuModuleModel>();
            foreach (var module in model.SystemMenuModules)
            {
                module.SystemMenuCode = systemMenuCode;
            }
        }

        /// <summary>
        /// The next free privilege ID in the module's range [minId, maxId].
        /// </summary>
        public int GetNewPrivilegeId(int minId, int maxId)
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString,
                "SELECT ISNULL(MAX([ID]), @MinId - 1) + 1 FROM [dbo].[SecurityPrivilege] WHERE [ID] >= @MinId AND [ID] <= @MaxId",
                new Dictionary<string, object> { { "MinId", minId }, { "MaxId", maxId } });
        }

        public int GetNewSecurityPrivilegeActionsId()
        {
            return NextCode("[dbo].[SecurityPrivilegeActions]", "[ID]");
        }

        public int GetMaxSecurityPrivEndPointId()
        {
            return NextCode("[dbo].[SecurityPrivilegeEndPoints]", "[Id]");
        }

        public int GetSecurityPrivEndPointsDetailId()
        {
            return NextCode("[dbo].[SecurityPrivilegeEndPointsDetails]", "[Id]");
        }

        public int GetNewEmailTemplateTypeCode()
        {
            return NextCode("[dbo].[EmailTemplateType]", "[EmailTemplateTypeCode]");
        }

        public int GetNewEmailTemplateCode()
        {
            return NextCode("[dbo].[EmailTemplate]", "[EmailTemplateCode]");
        }

        private int NextCode(string table, string column)
        {
            return DapperDataLayer.ExecuteScalar<int>(ConnectionString, "SELECT ISNULL(MAX(" + column + "), 0) + 1 FROM " + table, null);
        }

        /// <summary>
        /// Adds the menu's privileges; returns the rows added.
        /// </summary>
        public int SaveSecurityPrivilege(List<SecurityPrivilegeModel> securityPrivileges)
        {
            foreach (var item in securityPrivileges)
            {
                _dbContext.SecurityPrivileges.Add(new DAL.Common.SecurityPrivilege
                {
                    ID = item.ID,
                    DescriptionAR = item.DescriptionAR,
                    DescriptionEN = item.DescriptionEN,
                    SystemMenuCode = item.SystemMenuCode,
                    PrivilegeType = (byte)item.PrivilegeType
                });
            }
            OperationResult = _dbContext.SaveChanges();
            return OperationResult;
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
