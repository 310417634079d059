/*
 * Serves the screens for manpower budget workflow requests, passing every read and write through
 * the injected IApiWorkFlowService, whose integration header is stamped with this request type in
 * the constructor. The grid read and the position-budget read turn Kendo grid requests into
 * service queries and turn the replies back into grid results. Editing runs in two steps: the GET
 * Save builds a new model or loads a stored one into a partial view. The POST Save checks that the
 * stored request can still be edited before adding or editing it. Save, Delete and Cancel each end
 * by calling StartWorkFlowHub for this request type.
 */
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Web.Mvc.Filters;
using DALTATO.Integration.Dto;
using static BLL.Base.LogInterface;
using Resources = Models.Base.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ManpowerBudgetRequestController : WorkFlowBaseController
    {
        #region Declaratioins


        /// <summary>
        /// Single request type constant; its integer form feeds the header data, the search filter
        /// and the saved model's RequestTypeCode.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ManpowerBudgetRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWFService;

        #endregion

        #region Constructors

        /// <summary>
        /// HeaderData is set on the service's integration manager here, so it is in place before
        /// any action calls the service.
        /// </summary>
        public ManpowerBudgetRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Actions
        [HttpGet]
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegesEnum.ManpowerBudgetView })]
        public async Task<ActionResult> Index()
        {

            // The fetched print settings only act as a gate: a null result swaps in
            // ApiResponseFailure, otherwise the view is returned with no model.
            var model = await _apiWFService.GetRequestTypePrint(RequestTypeInt);

            if (model == null)
            {
                return View(ApiResponseFailure);
            }

            return View();
        }

        [HttpPost]
        public async Task<ActionResult> ManpowerBudgetRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Whatever the client posted for these two filters is replaced by the current user and
            // this request type; Kendo paging and sorting are mapped into PagingRequest.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var response = await _apiWFService.GetManpowerBudgetRequestSearch(searchModel);
            // A null service response becomes an empty PagingResult, so the grid receives an empty
            // result rather than null.
            var results = response.Response ?? new PagingResult<ManpowerBudgetRequestOutPutGridModel>();
            var dataSourceResult = ConvertPagingResultToDataSourceResult(results);

            return Json(dataSourceResult, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegesEnum.ManpowerBudgetAdd, (int)SecurityPrivilegesEnum.ManpowerBudgetEdit })]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local time derived from the UTC clock, paired with its Hijri conversion,
            // stamps the model as edited or created.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id.HasValue)
            {
                // Existing request: loaded from the service and prepared for editing with the
                // current user, both calendar dates and the current language.
                model = (await _apiWFService.GetManpowerBudgetRequest(id.GetValueOrDefault())).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
            }
            else
            {
                int createdBy = CurrentUser.UserCode;
                // New request: the employee code argument is null here, and the track lookup below
                // uses the user's employee code, or 0 when the user has none.
                model = ApiMasterRequestsModel.CreateFactory(createdBy, null, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));

                var track = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt, false);
                // Track fields are filled only when the service finds a track; otherwise they keep
                // the factory values.
                if (track.Response != null)
                {
                    model.TrackName = track.Response.TrackName;
                    model.TrackCode = track.Response.TrackId.GetValueOrDefault();
                }

                model.WF_ManpowerBudgetRequestNavigations = new ManpowerBudgetRequestModel();
                // Year and period default from the server clock, not clientDateTime, so in month 3
                // the defaults are that year and Period 3; both casts fit because a year fits in
                // short and a month (1 to 12) fits in byte.
                model.WF_ManpowerBudgetRequestNavigations.PYear = (short)System.DateTime.Now.Year;
                model.WF_ManpowerBudgetRequestNavigations.Period = (byte)System.DateTime.Now.Month;
            }

            // Levels are loaded for both new and existing requests and reach the partial view
            // through ViewBag.Levels.
            var levels =await _apiWFService.GetLeveles();
            ViewBag.Levels= levels.Response;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegesEnum.ManpowerBudgetSave })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            if (model.MasterRequestCode.HasValue)
            {
                // Edits are refused before model validation when the stored request is missing,
                // already has an approval, is no longer in New status, or was created by another
                // user.
                var storedRequest = (await _apiWFService.GetManpowerBudgetRequest(model.MasterRequestCode.GetValueOrDefault())).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != (int)MainRequestStatus.New || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { IsSucceded = false, Message = global::Models.WorkFlow.Resources.WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            if (!ModelState.IsValid)
            {
                return Json(new { IsSucceded = false, Message = GetModelError() });
            }

            string message = string.Empty;
            bool isNewRequest = !(model.MasterRequestCode.HasValue);
            // RequestTypeCode is forced to this controller's type whatever the form posted; a
            // present MasterRequestCode routes to edit, its absence to add.
            model.RequestTypeCode = RequestTypeInt;
            var saveResult = new WebApiResponse<MasterRequestPostResponseModel>();
            if (model.MasterRequestCode.HasValue)
                saveResult = await _apiWFService.EditManpowerBudgetRequest(model, model.MasterRequestCode);
            else
                saveResult = await _apiWFService.AddManpowerBudgetRequest(model);
            if (!saveResult.IsSucceded)
            {
                return Json(new { IsSucceded = false, Message = saveResult.Message });
            }
            
                message = Resources.ValidationMessageRes.SaveSuccessWithSendingEmail;

            // Reached only after a successful save; failures return earlier without notifying the
            // hub.
            StartWorkFlowHub(RequestType.ManpowerBudgetRequest);
            return Json(new { IsSucceded = saveResult.IsSucceded, Message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegesEnum.ManpowerBudgetDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;
            try
            {
                // A failed removal gives the generic DeleteFailed text, while an exception is
                // logged and reported as GeneralError; the hub is notified in all three cases.
                var removeResult = await _apiWFService.RemoveManpowerBudgetRequest(id);
                if (removeResult.IsSucceded)
                {
                    status = true;
                    message = Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = Resources.ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogCategory.Error, "Delete Manpower Budget  Request Request Error");
            }
            StartWorkFlowHub(RequestType.ManpowerBudgetRequest);
            return Json(new { status, message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegesEnum.ManpowerBudgetCancelRequest })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool status = false;
            string message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {

                var requestModel = new ApiMasterRequestsModel();
                // Builds a cancellation model for the request id, stamped with the current user
                // and both calendar dates, then sends it to the shared CancelRequest call.
                requestModel.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                var saveResult = await _apiWFService.CancelRequest(requestModel);

                if (saveResult.IsSucceded)
                {
                    message = global::Models.WorkFlow.Resources.WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
                else
                {
                    // On a failed cancellation the service's own message is passed back with
                    // status still false.
                    message = saveResult.Message;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogCategory.Error, "Cancel Manpower Budget  Request Request Error");
            }
            StartWorkFlowHub(RequestType.ManpowerBudgetRequest);
            return Json(new { status, message }, JsonRequestBehavior.AllowGet);
        }
        [HttpGet]
        public async Task<ActionResult> Details(int id)
        {
            // Read-only view of a request; the editability check used by Save is not applied here.
            var model = (await _apiWFService.GetManpowerBudgetRequestDetails(id)).Response;
            return PartialView(model);
        }
        #endregion
      
        #region JsonData

        public async Task<ActionResult> gridPositionBudgetBySection_Read([DataSourceRequest] DataSourceRequest request,string sectionCode,int? masterRequestCode ,int? details)
        {
            // When no section is chosen, a JSON null is returned without calling the service.
            if (String.IsNullOrEmpty(sectionCode))
                return Json(null, JsonRequestBehavior.AllowGet);

            var results = (await _apiWFService.GetPositionBudgetBySection(sectionCode, masterRequestCode)).Response;

            if (results == null)
                results = new List<BudgetPositionModel>();

            // A details value of 1 keeps only selected positions; null or any other value returns
            // every position for the section, and ToDataSourceResult then applies Kendo paging and
            // sorting in memory.
            if (details==1)
            {
                results = results.Where(x => x.IsSelected).ToList();
            }

            var dt = results.ToDataSourceResult(request);
            return Json(dt, JsonRequestBehavior.AllowGet);
        }


        #endregion
    }
}
