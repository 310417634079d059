/*
 * Serves the workflow area's mission-request screens: an index page, a Kendo grid read, a
 * load-or-create form with its post-back, and a request-type lookup. Each action calls the
 * injected workflow API service and turns the WebApiResponse it returns into a view or JSON.
 * Before searching, the grid read sets the user and paging fields itself and remaps the search
 * model's date fields. The GET Save builds the model, either fetched from the service or blank for
 * the current employee. The POST Save validates it, forwards it and answers with a result and
 * message pair.
 */
using BLL.Base;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MissionRequestController : WorkFlowBaseController
    {

        #region Properties

        /// <summary>
        /// Workflow API client set by the constructor; every action reaches the back end only
        /// through this service.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;
        #endregion

        #region Ctor
        public MissionRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }
        #endregion

        #region Action(s)

        #region Requests
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15569 })]
        public async Task<ActionResult> Index()
        {
            // Backs the permission attribute with an explicit check, so a user without the
            // privilege gets the UnAuthorized view and no API call is made.
            if (!CheckAuthorization(15569))
                return View("Security/UnAuthorized");

            // The service result for argument 2 reaches the view only through
            // ViewBag.RequestTypeRepoPrint.
            WebApiResponse<int> criteriaRepo = await _apiWFService.GetRequestTypeRepoPrint(2);
            ViewBag.RequestTypeRepoPrint = criteriaRepo.Response;

            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15569 })]
        public async Task<ActionResult> MissionRequest_Read([DataSourceRequest] DataSourceRequest request
            , RequestSearch searchModel)
        {
            // The user code is overwritten with the signed-in user's code, so the back end never
            // gets a value the client posted here.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            // Order matters: SrchFromDate/SrchToDate are copied to the creation-date range before
            // being overwritten with the request-date range. With SrchFromDate = A and
            // SrchRequestFromDate = B, the result is FromCreationDate = A and SrchFromDate = B.
            // Swapping the two blocks would lose A.
            searchModel.FromCreationDate = searchModel.SrchFromDate;
            searchModel.ToCreationDate = searchModel.SrchToDate;

            searchModel.SrchFromDate = searchModel.SrchRequestFromDate;
            searchModel.SrchToDate = searchModel.SrchRequestToDate;

            var result = (await _apiWFService.GetSearchMissionRequest(searchModel)).Response;
            // A null response is replaced by an empty paging result, so the grid receives an empty
            // data set.
            if (result == null) result = new PagingResult<Models.WorkFlow.MissionRequestGridDto>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }


        #endregion

        #region Mission Request

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15575 })]
        public async Task<ActionResult> Save(int? id, int? requestTypeId)
        {
            MissionRequestModel model;

            // With an id, the stored request is fetched by id and request type. Without one, a
            // blank model gets the current user's employee code, or 0 when that code is null.
            if (id != null)
                model = (await _apiWFService.GetMissionRequest(id.Value, requestTypeId.Value)).Response;
            else
            {
                model = new MissionRequestModel();
                model.EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault();
            }

            // Ajax callers get the partial view and direct navigation gets the full view, both
            // bound to the same model.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15575 })]
        public async Task<ActionResult> Save(MissionRequestModel model)
        {
            // Invalid input is rejected before any API call, with the collected model errors as
            // the message.
            if (!ModelState.IsValid)
                return Json(new { result = false, message = GetModelError() });
            try
            {
                var response = await _apiWFService.SaveMissionRequest(model);
                bool loadSuccess = response.IsSucceded;
                string responseError = response.Message;

                // The API's own message is used when present. Otherwise a generic success or
                // failure resource text is used. In both branches loadSuccess ends equal to
                // IsSucceded.
                if (response.IsSucceded)
                {
                    loadSuccess = true;
                    responseError = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.SaveSuccess : response.Message;
                }
                else
                {
                    loadSuccess = false;
                    responseError = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.SaveFailed : response.Message;
                }
                return Json(new { result = loadSuccess, message = responseError });
            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the generic error JSON, so
                // the client still gets the same result/message shape.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Mission Request Error");
            }
            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Comman action
        /// <summary>
        /// Cached on the client for 60 seconds, so repeated calls within that window are not sent
        /// to the server.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRequestTypes()
        {

            // Keeps only request types with id 11 or 2. A null id counts as 0 and is dropped.
            var requests = (await _apiWFService.GetRequestTypeList()).Response.Where(x => x.RequestTypeId.GetValueOrDefault() == 11 || x.RequestTypeId.GetValueOrDefault() == 2).ToList();



            return Json(requests, JsonRequestBehavior.AllowGet);
        }

        #endregion


        #endregion
    }
}
