/*
 * Serves the new job request screens of the workflow area: a grid search, a create/edit form,
 * condition and signature partials, and post actions that save, delete or cancel a request. Each
 * data call goes through the injected workflow service. The constructor gives that service's
 * integration manager header data for the new job request type before any action runs. The GET
 * Save builds the form model and the POST Save submits it. Successful saves, deletes and cancels
 * then notify clients through the workflow hub. Results come back as partial views or as JSON
 * objects with success and message fields.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using DataSourceRequest = Kendo.Mvc.UI.DataSourceRequest;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class NewJobRequestController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.NewJobRequest;
        /// <summary>
        /// Integer form of the request type, used for the header data, the search filter, the track
        /// lookup and the saved model.
        /// </summary>
        private const int RequestTypeInt = (int)RequestType.NewJobRequest;
        private readonly IApiWorkFlowService _apiWFService;


        public NewJobRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Set in the constructor so the header is already in place when any action calls the
            // service.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3458 })]
        public ActionResult Index()
        {
            return View();
        }


        public async Task<ActionResult> NewJob_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are set on the server, overwriting whatever the client posted,
            // so the search is scoped to the current user and this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiWFService.GetSearchNewJobRequest(searchModel);
            // A null response becomes an empty page, so the Kendo grid always gets a valid result
            // to convert.
            var vm = response.Response ?? new PagingResult<WfNewJobRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(vm), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3459, 3460 })]
        public async Task<ActionResult> Save(int? id)
        {
            // The current time is taken in the client's time zone, and its Hijri form is computed
            // from it, so both calendars are passed to the model factories.
            var dateTimeSaudi = GetClientDateTime(DateTime.UtcNow);
            var currentHijriData = DateUtilities.ConvertDateToHijri(dateTimeSaudi, 0);
            ApiMasterRequestsModel model;
            if (id.HasValue)
            {
                var response = await _apiWFService.NewJobRequestGetDetails(id.GetValueOrDefault());
                model = response.Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, dateTimeSaudi, currentHijriData, CurrentLanguage);

                // The form opens read-only when the request already has an approval, has a nonzero
                // main type, or was created by another user; the POST Save repeats this check
                // before it saves.
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                {
                    model.CantEdit = true;
                }
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode,
                    CurrentUser.EmployeeCode, dateTimeSaudi, currentHijriData);

                // A missing employee code becomes 0 here, and the track lookup below is skipped in
                // that case.
                model.EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                model.NewJobRequestNavigations = new NewJobRequestModel();

                #region get track data

                if (CurrentUser.EmployeeCode != null)
                {
                    var response = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt, false);
                    var vm = response.Response;
                    if (vm != null)
                    {
                        // Arabic users get the Arabic track name and all others get the English
                        // one; with no track data the track fields keep their factory values.
                        model.TrackName = CurrentLanguage == Languages.Arabic ? vm.TrackName : vm.TrackNameEn;
                        model.TrackCode = vm.TrackId.GetValueOrDefault();
                    }
                    // Set only when the user has an employee code; the POST Save sets the request
                    // type again in any case.
                    model.RequestTypeCode = RequestTypeInt;
                }

                #endregion

            }

            return PartialView(model);
        }

        public async Task<ActionResult> GridCondition_Read([DataSourceRequest] DataSourceRequest request, int? masterRequestCode)
        {
            // A null request code is passed on to the service as is, and a null response becomes
            // an empty list so ToDataSourceResult can page and sort it in memory.
            var response = await _apiWFService.GetNewJobCondition(masterRequestCode);
            var condition = response.Response ?? new List<NewJobRequestConditionModel>();
            return Json(condition.ToDataSourceResult(request)
                , JsonRequestBehavior.AllowGet);
        }



        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3461 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            var msg = string.Empty;
            // The request type is forced on the server, whatever the form posted.
            model.RequestTypeCode = RequestTypeInt;
            // Edit rules are checked before model validation, so a locked request is rejected with
            // its own message even when the input is also invalid.
            if (model.MasterRequestCode != null)
            {
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            WebApiResponse<MasterRequestPostResponseModel> response;
            // A present request code means an edit of that request, and a missing one means a new
            // request.
            if (model.MasterRequestCode.HasValue)
            {
                // Edit
                response = await _apiWFService.EditNewJobRequest(model, model.MasterRequestCode);
            }
            else
            {
                // Create
                response = await _apiWFService.AddNewJobRequest(model);
            }

            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message });
            }

            msg = ValidationMessageRes.SaveSuccessWithSendingEmail;

            #region Signlar

            // The hub is notified only after the service reports success.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            #endregion

            return Json(new { success = response.IsSucceded, message = msg });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3462 })]
        public async Task<ActionResult> Delete(int id)
        {
            var status = false;
            var message = string.Empty;
            // A service exception is logged and turned into a general error message, so the client
            // still gets the usual JSON shape.
            try
            {
                var response = await _apiWFService.RemoveNewJobRequest(id);
                if (response.IsSucceded)
                {
                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete New Job Request Error", false);
            }

            #region Signlar

            // Clients are notified only when the delete succeeded.
            if (status)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }

            #endregion

            return Json(new { success = status, message });
        }

        public async Task<ActionResult> NewJobRequestSignatures(int id)
        {
            var response = await _apiWFService.GetMasterRequestsSignatures(id);
            var vm = response.Response;

            // Uses the shared signatures status partial instead of a view named after this action.
            return PartialView("_RequestSignaturesStatus", vm);
        }

        public async Task<ActionResult> Details(int id)
        {
            var response = await _apiWFService.NewJobRequestGetDetails(id);
            var model = response.Response;
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3463 })]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            var message = string.Empty;
            var dateTimeSaudi = GetClientDateTime(DateTime.UtcNow);
            var currentHijriData = DateUtilities.ConvertDateToHijri(dateTimeSaudi, 0);
            try
            {
                // The cancel model is built fresh from the id, the current user and the dates, so
                // nothing posted by the client besides the id reaches the service.
                var factory = new ApiMasterRequestsModel();
                factory.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, dateTimeSaudi, currentHijriData);
                var response = await _apiWFService.CancelRequest(factory);
                // If the service reports failure, the status stays false and the message stays
                // empty.
                if (response.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel New Job Request Error", false);
            }
            #region Signlar

            if (status)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }

            #endregion

            return Json(new { success = status, message });
        }
    }
}
