/*
 * Shows the audit action log to holders of the SystemMonitoringScreens privilege, enforced by the
 * DALTATOPermissionAction attribute on both actions. Index loads the system menu list for the
 * search form. The read action queries audit actions using the search model, the quick-search flag
 * and text, and the Kendo request converted to a paging request. The paging result is converted
 * back for the grid.
 */
#region Directives

using System;
using System.Web.Mvc;
using BLL.Logging;
using BLL.Common;
using ERPWeb.Helper;
using Models.Common;
using Kendo.Mvc.UI;
using Models.Logging;
using Models.Base;
using Models.DALTATOWebClients;
using DALTATOArchitectureBase.Paging;
using SharedRes = Models.Base.Resources.ValidationMessageRes;
using Telerik.Reporting.Processing;
using System.Web;
using Telerik.Reporting;
using Models.Dashboard;
#endregion

namespace ERPWeb.Controllers
{
    /// <summary>
    /// System Monitoring Controller
    /// </summary>
    public class SystemMonitoringController : BaseController
    {
        #region System Monitoring

        /// <summary>
        /// Get Index
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.SystemMonitoringScreens })]
        public ActionResult Index()
        {
            SecurityRepository securityRepository = new SecurityRepository(ConnectionString, CurrentLanguage);
            // The menu list fills the search form so audit actions can be filtered by the screen
            // they came from.
            ViewBag.SystemMenus = securityRepository.GetSystemMenusForSearch();
            return View();
        }

        /// <summary>
        /// Read Audit Actions
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.SystemMonitoringScreens })]
        public ActionResult SystemMonitoring_Read([DataSourceRequest]DataSourceRequest request, AuditActionModel search, QuickSearchModel quickSearch)
        {
            // The repository uses LoggingConnectionString rather than ConnectionString. This is
            // the same logging connection the other controllers pass to LogAsync when writing
            // audit entries.
            var auditingRepository = new AuditingRepository(LoggingConnectionString, CurrentLanguage);
            PagingResult<AuditActionModel> result = auditingRepository.GetAllAuditActions(search
                , quickSearch.IsQuickSearch
                , quickSearch.SrchQuickSearch
                , ConvertDataSourceRequestToPagingRequest(request));

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
