/*
 * Serves the general-request screens of the workflow area: a searchable grid, details and
 * signature partials, a create/edit form, and post actions that save, delete and cancel requests.
 * All data work goes through the injected workflow API service, and the constructor stamps that
 * service's integration header with the general-request type before any action runs. Searches and
 * saves force the request type to the same constant, and the search also pins the current user.
 * StartWorkFlowHub is called with the request type after a successful save or delete, and after
 * any cancel attempt.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR.Hubs;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData;
using Models.BasicData.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class GeneralRequestController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.GeneralRequest;
        /// <summary>
        /// Integer form of the request type, used in the integration header, in search criteria and
        /// on saved models.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;

        public GeneralRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Sets HeaderData on this service's integration manager, so every later call through
            // _apiWFService from this controller uses the header built for the general-request
            // type.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(
            requestType: RequestTypeInt);
        }

        [Models.Common.Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3342 })]
        public async Task<ActionResult> Index()
        {
            // One call returns both the residence types and the print setting for this request
            // type; a null result renders the view with ApiResponseFailure and leaves ViewBag
            // unset.
            var ApiResult = await _apiWFService.GetResidenseTypesAndRequestType(RequestTypeInt);

            if (ApiResult is null)
            {
                return View(ApiResponseFailure);
            }
            var response = ApiResult.Response;

            // The view reads the residence type list and the print setting from these two ViewBag
            // entries.
            ViewBag.ResidenceTypeList = response.ResidenceTypesNavigation;

            ViewBag.RequestTypeRepoPrint = response.RequestPrint;

            return View();
        }

        public async Task<ActionResult> GeneralRequest_Read([DataSourceRequest] DataSourceRequest request, GeneralRequestSearch searchModel)
        {
            // Overwrites whatever user and type the client sent, so the grid only ever searches
            // the logged-in user's general requests.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // Translates the Kendo grid's paging and sorting into the API's paging request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);



            var result = await _apiWFService.GetSearchGeneralRequest(searchModel);
            DALTATOArchitectureBase.Paging.PagingResult<GeneralRequestOutPutGridModel> pagingResult = result.Response;

            // A null response becomes an empty paging result, so the grid gets an empty page
            // instead of a null to convert.
            pagingResult ??= new DALTATOArchitectureBase.Paging.PagingResult<GeneralRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> Details(int id)
        {
            var ApiResult = await _apiWFService.GetGeneralRequest(id);
            var GeneralRequest = ApiResult.Response;
            // Users returned for the current user's location and user code go to the partial
            // through ViewBag.SecurityUsers.
            var repository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            ViewBag.SecurityUsers = repository.FindUsersByGroup((int)CurrentUser.LocationCode, CurrentUser.UserCode);
            return PartialView(GeneralRequest);
        }
        public async Task<ActionResult> GeneralRequestSignatures(int id)
        {
            var response = await _apiWFService.GetMasterRequestsSignatures(id);
            var ApiSignature = response.Response;
            // Renders the shared _RequestSignaturesStatus partial with the request's signature
            // list.
            return PartialView("_RequestSignaturesStatus", ApiSignature);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3343, 3344 })]
        public async Task<ActionResult> Save(int? id, bool isFromSign = false)
        {
            // Client-local time, passed to the factories as both the Gregorian date and its Hijri
            // conversion.
            var currentDate = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model;
            if (id.HasValue)
            {
                var ApiResult = await _apiWFService.GetGeneralRequest(id.Value);
                model = ApiResult.Response;
                // DisplayFromSig travels back in the posted form; the POST Save reads it to decide
                // whether the ownership checks apply.
                model.DisplayFromSig = isFromSign;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, currentDate, ERPWeb.Helper.DateUtilities.ConvertDateToHijri(currentDate), CurrentLanguage);

            }
            else
            {
                // A new request starts from the factory with the current user and employee codes.
                model = ApiMasterRequestsModel
                    .CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, currentDate, ERPWeb.Helper.DateUtilities.ConvertDateToHijri(currentDate));

                // Users with no employee code get the blank form without a track lookup.
                if (!CurrentUser.EmployeeCode.HasValue)
                {
                    return PartialView(model);
                }

                var apiTrackResult = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt);
                // Both the result and its Response must be present; otherwise TrackName and
                // TrackCode keep the factory values, and a null TrackId becomes 0.
                if (apiTrackResult is not null && apiTrackResult.Response is not null)
                {
                    model.TrackName = apiTrackResult.Response.TrackName;
                    model.TrackCode = apiTrackResult.Response.TrackId.GetValueOrDefault();
                }
            }
            return PartialView(model);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3347 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            var currentDate = GetClientDateTime(DateTime.UtcNow);

            // The ownership checks are skipped only when the form came from signing and the user
            // holds the sign or the delegated privilege. In every other case an existing request
            // can be edited only if it still exists, has no approval, has MainType 0 and was
            // created by the current user. Example: DisplayFromSig false means the checks run even
            // for a user with both privileges.
            if (!model.DisplayFromSig || !(CheckAuthorization(SecurityPrivilegeIDs.GeneralRequestUserRequestSignAction) || CheckAuthorization(SecurityPrivilegeIDs.GeneralRequestUserRequestDelegated)))
            {
                if (model.MasterRequestCode != null)
                {
                    var storedRequest = (await _apiWFService.GetGeneralRequest(model.MasterRequestCode.Value)).Response;
                    if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != 0 || storedRequest.CreatedBy != CurrentUser.UserCode)
                    {
                        return Json(new g<bool, string>(false, WFCommonRes.MsgCantEditRequestHaveAction));
                    }
                }
            }
            // Model validation runs after the ownership check, so a locked request reports the
            // locked message even when the form is also invalid.
            if (!ModelState.IsValid)
            {
                return Json(new g<bool, string>(false, GetModelError()));
            }

            string message = string.Empty;
            // The type is set on the server, whatever the form posted.
            model.RequestTypeCode = RequestTypeInt;
            DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel> result;
            // A MasterRequestCode means edit of that request; none means add.
            if (model.MasterRequestCode != null)
            {
                result = await _apiWFService.EditGeneralRequest(model, model.MasterRequestCode);


            }
            else
            {

                result = await _apiWFService.AddGeneralRequest(model);

            }

            if (!result.IsSucceded)
            {
                // The API's own failure message goes straight back to the client.
                return Json(new g<bool, string>(false, result.Message));
            }

            message = ValidationMessageRes.SaveSuccessWithSendingEmail;
            // The hub is only started once the save succeeded.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new g<bool, string>(result.IsSucceded, message));
        }



        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3345 })]
        public async Task<ActionResult> Delete(int id)
        {

            // Checks privilege 3345 again inside the action; without it the UnAuthorized view is
            // returned instead of JSON.
            if (!CheckAuthorization(3345))
                return View(UnAuthorized);

            bool status = false;
            string message;
            try
            {
                var apiResult = await _apiWFService.RemoveGeneralRequest(id);

                if (apiResult.IsSucceded)
                {
                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Delete General Request Error", false);
            }

            // The hub is only started when the delete succeeded.
            if (status)
                StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new g<bool, string>(status, message));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3346 })]
        public async Task<ActionResult> Cancel(int id)
        {

            if (!CheckAuthorization(3346))
                return View(UnAuthorized);

            bool status = false;
            // When the API reports failure without throwing, status stays false and the message
            // stays empty.
            string message = string.Empty;

            DateTime currentDate = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var responseGeneralRequest = await _apiWFService.GetGeneralWithOutSigById(id);
                var ObjResult = responseGeneralRequest.Response;

                ApiMasterRequestsModel model = new ApiMasterRequestsModel();
                // The cancel payload is built from the id, the current user and the current date
                // in both calendars.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, currentDate, ERPWeb.Helper.DateUtilities.ConvertDateToHijri(currentDate));

                var result = await _apiWFService.CancelRequest(model);

                if (result.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Cancel General Request Error", false);
            }
            // Sits after the try/catch, so the hub is started whether the cancel succeeded, failed
            // or threw.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(new g<bool, string>(status, message));

        }
    }
}
