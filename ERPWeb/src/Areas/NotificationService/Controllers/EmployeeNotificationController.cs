/*
 * Serves the employee notification grid with paging done by the repository rather than by Kendo.
 * The repository returns one page of notifications, the total count and lookup lists of employees
 * and template types. The controller then fills each row's employee name, template type name in
 * the current language, and employee image. The result is wrapped in a DataSourceResult with the
 * repository's total so the grid pager shows all pages.
 */
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using Models.NotificationService;
using Models.NotificationService.Resources;
using Models.DALTATOWebClients;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Models.Common;
using BLL.Common;
using BLL.NotificationService;
using System.Threading.Tasks;

namespace ERPWeb.Areas.NotificationService.Controllers
{
    public class EmployeeNotificationController : BaseController
    {
        #region Actions

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 16037 })]
        [Audit]
        public ActionResult Index()
        {           
            return View();
        }

        public async Task<ActionResult> EmployeeNotification_Read([DataSourceRequest] DataSourceRequest request, EmployeeNotificationSearch search)
        {
            var page = request.Page;
            var pageSize = request.PageSize;
            // Zero-based row offset, e.g. page 3 with size 20 gives 40; page 1 gives 0.
            var intStart = (page - 1) * pageSize;

            var repository = new EmployeeNotificationRepository(ConnectionString, CurrentLanguage);

            // Limits the search to employees the current user may see.
            search.UserEmployees = CurrentUser.UserEmployees;

            var result = repository.GetAll(search, intStart, pageSize, out int total, out List<EmployeeModel> employees, out List<NotificationTemplateTypeModel> notificationTemplateTypes);

            foreach (var item in result)
            {
                // Arabic name when the UI language is Arabic, otherwise the other name; left null
                // when no lookup entry matches.
                item.EmployeeName = employees
                    .Where(p => p.EmployeeCode == item.EmployeeCode)
                    .Select(p => CurrentLanguage == Models.Base.Languages.arabic ? p.Arabic_Name : p.Name)
                    .FirstOrDefault();

                item.NotificationTemplateTypeName = notificationTemplateTypes
                    .Where(p => p.NotificationTemplateTypeCode == item.NotificationTemplateTypeCode)
                    .Select(p => CurrentLanguage == Models.Base.Languages.arabic ? p.Arabic_Name : p.Name)
                    .FirstOrDefault();

                // Images are awaited one row at a time, so a page costs one image lookup per row
                // in sequence.
                item.UserImage = await GetEmployeeImage(item.EmployeeCode);
            }

            ViewData["total"] = total;
            // Built directly instead of through ToDataSourceResult because the rows are already
            // one page; Total drives the pager.
            var obj = new DataSourceResult()
            {
                Data = result,
                Total = total
            };
            return Json(obj, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
