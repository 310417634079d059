/*
 * Serves an MVC grid of workflow request types and their monthly close dates, forwarding every
 * read and write to the injected workflow API service. Index returns the page, and
 * CloseRequestTypes_Read feeds the grid, filtered by the HR-affecting flag. Save posts edited rows
 * back after converting their close dates with the base controller's client date conversion. A
 * second read action returns the same list as plain JSON, without grid paging or sorting.
 */
using BLL.WorkFlow;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base.Resources;
using Models.WorkFlow.ApiDto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class CloseRequestTypesController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public CloseRequestTypesController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15543 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15543 })]
        public async Task<ActionResult> CloseRequestTypes_Read([DataSourceRequest] DataSourceRequest request, bool isAffectOnHR = true)
        {
            // A null Response becomes an empty list, so ToDataSourceResult always gets a
            // collection; this path does not check IsSucceded.
            var list = (await _apiWorkFlowService.GetRequestTypesByIsAffectOnHR(isAffectOnHR)).Response ?? new List<ApiRequestTypeModel>();
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15547 })]
        [JsonFilter(Param = "models", JsonDataType = typeof(List<ApiRequestTypeModel>))]
        public async Task<ActionResult> Save(List<ApiRequestTypeModel> models)
        {
            try
            {
                // Rows without a close date keep null; the others pass through GetClientDateTime
                // before the API call.
                models.ForEach(p =>
                {
                    p.MonthlyCloseDate = p.MonthlyCloseDate.HasValue ? GetClientDateTime(p.MonthlyCloseDate.Value) : p.MonthlyCloseDate;
                });
                var response = await _apiWorkFlowService.SaveRequestTypesClosingDate(models);
                return response.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<CommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception exception)
            {
                // Any exception, including one from a null models list, is logged here and falls
                // through to the general-error response below.
                BLL.Base.LogInterface.WriteLog(exception.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Bonus Type  Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> GetRequestTypesByIsAffectOnHR(bool isAffectOnHR = true)
        {
            var response = await _apiWorkFlowService.GetRequestTypesByIsAffectOnHR(isAffectOnHR);
            // A failed call yields an empty list here, whatever Response holds.
            var model = response.IsSucceded ? response.Response : new List<ApiRequestTypeModel>();

            return Json(model, JsonRequestBehavior.AllowGet);
        }

    }
}
