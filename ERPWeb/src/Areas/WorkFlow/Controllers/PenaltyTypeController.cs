/*
 * Maintains the workflow module's penalty types through the injected workflow API service. Index
 * shows the page behind privilege 3966 and PenaltyType_Read feeds its grid. Save sends the edited
 * rows in one call. Two client-cached lookups return a single penalty type or the request's
 * penalty list as JSON. Each action forwards to the service and wraps its Response for the Kendo
 * grid or a JSON reply.
 */
#region using

using BLL.Base;
using BLL.Logging;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.WorkFlow;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Services;
using Models.Base.Resources;
using Models.WorkFlow.ApiDto;

#endregion using

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PenaltyTypeController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public PenaltyTypeController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        #region Index
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3966 })]
        public ActionResult Index()
        {
            return View();
        }
        #endregion

        public async Task<ActionResult> PenaltyType_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // Overrides the grid's page size after conversion, so up to 5000 rows come back in one
            // page.
            search.PagingRequest.PageSize = 5000;

            var apiResult = await _apiWorkFlowService.PenaltyType_Read(search);

            // A null response becomes an empty paging result, so the grid shows no rows.
            var response = apiResult.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<PenaltiesListModel>();
            return Json(this.ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.AllowGet);


        }

        #region Save
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3967 })]
        [JsonFilter(Param = "PenaltiesList", JsonDataType = typeof(List<PenaltiesListModel>))]
        public async Task<ActionResult> Save(List<PenaltiesListModel> PenaltiesList)
        {
            try
            {
                // The whole list goes in one call; IsSucceded picks between the SaveSuccess and
                // SaveFailed messages.
                var apiResult = await _apiWorkFlowService.EditPenaltyType(PenaltiesList);

                var success = apiResult.IsSucceded;
                var message = success ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                return Json(new
                {
                    success = success,
                    message = message
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception exc)
            {
                // An exception is logged and then falls through to the GeneralError reply below,
                // which differs from the SaveFailed reply given for an unsuccessful API result.
                LogInterface.WriteLog(exc.ToString(),
                   LogInterface.LogCategory.ERPWebMvc,
                   "Save Penalty Type  Error");
            }

            return Json(new
            {
                success = false,
                message = ValidationMessageRes.GeneralError
            }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region GetPenaltiesListInfo
        /// <summary>
        /// Cached in the browser for 60 seconds, so a repeated lookup of the same id within that
        /// time may skip the server and miss edits saved meanwhile.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPenaltiesListInfo(short PenaltiesListId)
        {
            var apiResult = await _apiWorkFlowService.GetPenaltyType(PenaltiesListId);

            // Response is returned as is, without the empty-result substitute used by the grid
            // read.
            PenaltiesListModel info = apiResult.Response;
            return Json(info, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region GetPenalitiesRequest
        /// <summary>
        /// Same 60-second client cache as the single lookup, so a newly saved penalty list may not
        /// appear until it expires.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetPenalitiesRequest()
        {

            var apiResult = await _apiWorkFlowService.GetPenalitiesRequest();

            IList<PenaltiesListModel> result = apiResult.Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
