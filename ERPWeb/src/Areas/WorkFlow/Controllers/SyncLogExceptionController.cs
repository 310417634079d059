/*
 * Backs a report of workflow requests that failed to sync with payroll. It provides a paged Kendo
 * grid read through the workflow API service, plus actions that retry the payroll sync for one
 * request or for a list. Sync failures return the API's own message, and successes return the
 * generic save text.
 */
using System.Web.Mvc;
using System.Threading.Tasks;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.WorkFlow;
using DALTATO.Integration;
using System.Collections.Generic;
using Models.Base;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class SyncLogExceptionController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService _apiService;

        public SyncLogExceptionController(IApiWorkFlowService apiService)
        {
            _apiService = apiService;
        }
        #region View
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.SyncLogExceptionatReports })]
        [Audit]
        public ActionResult Index()
        {
           return View();
        }
        #endregion

       
        public async Task<ActionResult> SyncLogException_Read([DataSourceRequest] DataSourceRequest request, SyncLogExceptionSearchModel searchModel)
        {         
            // Paging is done by the API, and the base-class converter turns the returned page and
            // total into a Kendo result.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiRes = await _apiService.GetPaginatedSyncLogException(searchModel);
            var res = apiRes.Response;
            return Json(ConvertPagingResultToDataSourceResult(res), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.SyncLogExceptionatReports })]
        public async Task<JsonResult> SyncWithPayroll(int requestCode, int requestTypeCode)
        {
            // Retries the payroll sync for one request, identified by its code together with its
            // request type code.
            var res = await _apiService.SyncWithPayroll(requestCode, requestTypeCode);

            if (!res.IsSucceded)
            {
                return Json(new { success = false, responseText = res.Message });
            }

            return Json(new { success = true, responseText = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)global::Models.Base.SecurityPrivilege.SyncLogExceptionatReports })]
        public async Task<JsonResult> SyncWithPayrollList(List<SyncLogExceptionSaveListModel> model)
        {
            // Sends the whole list in one API call, so a single success flag and message cover the
            // batch.
            var res = await _apiService.SyncWithPayRollList(model);

            if (!res.IsSucceded)
            {
                return Json(new { success = false, responseText = res.Message });
            }

            return Json(new { success = true, responseText = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess });
        }
    }
}
