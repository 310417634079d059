/*
 * Backs the request tracker screen, which has a paged grid of the user's requests, editing of one
 * or several tracked requests, and a cached list of follow statuses. The grid read lets the
 * workflow API service do the paging and then rebuilds a Kendo result around the returned page,
 * keeping the service's total count. Both edit actions send a RequestTrackerUpdateListModel to
 * EditRequestTracker. The single edit wraps its three arguments into a one-item list. Results are
 * returned as JSON with isSuccess and message.
 */
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class RequestTrackerController : BaseController
    {
        #region member property
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public RequestTrackerController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        #endregion

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15695 })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15695 })]
        public async Task<ActionResult> GetRequestTrackerByUser_Read([DataSourceRequest] DataSourceRequest request, RequestTrackerSearchModel searchModel)
        {
            //convert to pagingrequest
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiWorkFlowService.GetRequestTrackerByUser(searchModel)).Response;
            // A null response is replaced by an empty paging result so that the conversion below
            // never receives null.
            if (result == null)
            {
                result = new DALTATOArchitectureBase.Paging.PagingResult<RequestTrackerOutPutGridModel>();
            }
            return Json(ToDataSourceResultPaging(result, request), JsonRequestBehavior.AllowGet);

        }
        //toDataSourceResult
        public DataSourceResult ToDataSourceResultPaging(DALTATOArchitectureBase.Paging.PagingResult<RequestTrackerOutPutGridModel> pagingResult, DataSourceRequest request)
        {
            // A result without items gives an empty DataSourceResult, so the grid shows no rows
            // and a zero total.
            if (pagingResult.Items == null)
            {
                return new DataSourceResult();
            }

            //get list
            var result = pagingResult.Items.ToList();

            //set page to 1 because the items are already paged
            request.Page = 1;
            // ToDataSourceResult applies the request's paging again. With page 3 and size 20 it
            // would skip 40 of the 20 rows the service returned and show nothing. The request's
            // sorts and filters are also applied to this page in memory.
            var dataResult = result.ToDataSourceResult(request);
            // The local total would only count this page's rows, so the service's full count
            // replaces it to keep the grid pager correct.
            dataResult.Total = pagingResult.Count;
            return dataResult;
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15696 })]
        [HttpPost]
        public async Task<ActionResult> EditRequestTracker(int requestCode, int requestTypeCode, bool isMasterRequest)
        {
            // The single request is wrapped in a one-item list so that it uses the same service
            // call as the bulk edit.
            var model = new RequestTrackerUpdateListModel()
            {
                Items = new List<RequestTrackerUpdateModel>()
                {
                    new RequestTrackerUpdateModel()
                    {
                        RequestCode=requestCode,
                        RequestTypeCode=requestTypeCode,
                        IsMasterRequest=isMasterRequest
                    }
                }
            };

            var response = await _apiWorkFlowService.EditRequestTracker(model);
            // On failure the service's own message is returned in the JSON body.
            return Json(response.IsSucceded ? new { isSuccess = true, message = ValidationMessageRes.SaveSuccess } : new { isSuccess = false, message = response.Message });
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15696 })]
        [HttpPost]
        public async Task<ActionResult> EditRequestTrackers(RequestTrackerUpdateListModel model)
        {
            // A null model, null Items or an empty list is rejected before the service is called.
            if (model?.Items == null || !model.Items.Any())
            {
                return Json(new { isSuccess = false, message = ValidationMessageRes.MsgSelectAtLeastOne });
            }

            var response = await _apiWorkFlowService.EditRequestTracker(model);
            return Json(response.IsSucceded ? new { isSuccess = true, message = ValidationMessageRes.SaveSuccess } : new { isSuccess = false, message = response.Message });
        }
        /// <summary>
        /// The browser may cache the follow statuses for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetFollowStatusRequestTracker()
        {
            var result = (await _apiWorkFlowService.GetFollowStatusRequestTracker()).Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
