/*
 * Serves the audit-log screens. Index fills the ViewBag lookup lists for the search form,
 * Logging_Read pages log rows from the logging database into a Kendo grid, and Details loads one
 * entry by its Guid. Log reads use LoggingConnectionString, while the menu and table lookups use
 * the main ConnectionString.
 */
using BLL.Common;
using BLL.Logging;
using Models.Base;
using Models.Logging;
using System;
using System.Web.Configuration;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class LoggingController : BaseController
    {
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 1088 })]
        [Audit]
        public ActionResult Index(int? notificationType)
        {
            var securityRepo = new SecurityRepository(this.ConnectionString, this.CurrentLanguage);
            ViewBag.SystemMenus = securityRepo.GetSystemMenusForSearch();
            ViewBag.AuditTypes = ERPWeb.Helper.CommonHelper.GetAuditTypes();
            // Table names are loaded only when UserCode equals 1. For every other user
            // ViewBag.TableNames stays unset, so the view has to cope with it being absent.
            if (CurrentUser.UserCode == 1)
            {
                ViewBag.TableNames = securityRepo.GetTableNames();
            }
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 1088 })]
        public ActionResult Logging_Read([Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request, AuditDataSearch search)
        {
            // The Kendo request is converted to the base controller's paging request, and the
            // paged result is converted back to a DataSourceResult. This means paging is done by
            // the repository rather than in memory.
            var result = new AuditingDataRepository(this.LoggingConnectionString, this.CurrentLanguage).GetLogs(search, ConvertDataSourceRequestToPagingRequest(request));
            return Json(this.ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Details(Guid id)
        {
            CommonPrivileges privilege = CommonPrivileges.ViewAll;

            // This action checks ViewAll at run time rather than through the permission attribute
            // used on the other two actions.
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);
            var data = new AuditingDataRepository(this.LoggingConnectionString, this.CurrentLanguage).GetLog(id);
            // Ajax calls get a partial view for a popup, and other requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(data);
            return View(data);
        }
    }
}
