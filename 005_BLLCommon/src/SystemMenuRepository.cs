using System;
using System.Linq;
using AutoMapper;
using BLL.Base;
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
        /// Throws when no menu has this code.
        /// </summary>
        public SystemMenuModel GetById(int systemMenuCode)
        {
            return Mapper.Map<SystemMenu, SystemMenuModel>(_dbContext.SystemMenus.Single(p => p.SystemMenuCode == systemMenuCode));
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
