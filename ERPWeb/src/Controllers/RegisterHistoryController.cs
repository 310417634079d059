/*
 * Lists login history for users holding privilege 1359. One grid is paged on the server through
 * SecurityLoginLogRepository; the other loads a last-login list and pages it in memory.
 */
using BLL.Common;

using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;

using Models.Base;
using Models.Common;


using System.Collections.Generic;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class RegisterHistoryController : BaseController
    {
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 1359 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs= new int[] { 1359 })]
        public ActionResult RegisterHistory_Read([DataSourceRequest] DataSourceRequest request, AuditActionModel search, QuickSearchModel quickSearch)
        {
            SecurityLoginLogRepository securityLoginLogRepository = new SecurityLoginLogRepository(ConnectionString, CurrentLanguage);

            // Kendo's request is converted to a PagingRequest, so the repository returns one page
            // plus a total, which is then converted back for the grid. The quick-search flag and
            // text are passed alongside the search fields.
            DALTATOArchitectureBase.Paging.PagingResult<SecurityLoginLogModel> result = securityLoginLogRepository.GetAllSecurityLoginLog(search, quickSearch.IsQuickSearch,quickSearch.SrchQuickSearch, ConvertDataSourceRequestToPagingRequest(request));

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);

        }
     
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 1359 })]
        public ActionResult RegisterHistoryLastLogin_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel quickSearch)
        {
            SecurityLoginLogRepository securityLoginLogRepository = new SecurityLoginLogRepository(ConnectionString, CurrentLanguage);

            // Returns the full list for the quick search, and ToDataSourceResult then applies the
            // grid's paging, sorting and filtering in memory.
            List<SecurityLoginLogModel> result = securityLoginLogRepository.RegisterHistoryLastLogin(quickSearch.IsQuickSearch, quickSearch.SrchQuickSearch);

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }
    }
}
