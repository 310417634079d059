/*
 * MVC endpoints for a user's own helpdesk requests: the grid, the create/edit form and its post,
 * delete, cancel, details, signature status, helpdesk status, work-item creation and the helpdesk
 * type list. Each action hands its work to the injected workflow service, whose integration header
 * is set once in the constructor for the helpdesk request type. Read results are converted into
 * Kendo grid data. Write actions answer with JSON holding a status flag and a resource message. A
 * successful add or delete, and every cancel attempt, then calls StartWorkFlowHub for the helpdesk
 * request type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using Models.BasicData.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class HelpdeskRequestController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.HelpdeskRequest;
        /// <summary>
        /// Integer form of the request type. It is written into search filters, saved models and
        /// the integration header so that all of them name the same type.
        /// </summary>
        const int RequestTypeInt = (int)RequestTypeEnum;
        readonly IApiWorkFlowService _apiWorkFlowService;
        public HelpdeskRequestController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            // Set before any action runs, so every service call made from this controller's
            // actions carries a header built for the helpdesk request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15682 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15682 })]
        public async Task<ActionResult> HelpdeskRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // These filters are set on the server. The user code comes from the signed-in user and
            // the request type is fixed, so posted values for them are overwritten; a missing main
            // type becomes 0.
            searchModel.SrchUserId = this.CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType ?? 0;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);

            var result = await _apiWorkFlowService.GetSearchHelpdeskRequest(searchModel);
            DALTATOArchitectureBase.Paging.PagingResult<HelpdeskRequestGridModel> resultData = result.Response;

            // A null response is replaced with an empty paging result, so the grid receives an
            // empty data source and not a null.
            if (resultData == null)
                resultData = new DALTATOArchitectureBase.Paging.PagingResult<HelpdeskRequestGridModel>();
            return Json(this.ConvertPagingResultToDataSourceResult(resultData), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15683 })]
        public async Task<ActionResult> Save(string strId)
        {
            // The id arrives encrypted in the URL. After decryption, 0 selects the new-request
            // branch and any other value is loaded as an existing request.
            var id = Convert.ToInt32(BLL.Base.EncryptionManager.DecryptUrl(strId));

            var clientDateTime = this.GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id != 0) // edit record
            {
                var result = await _apiWorkFlowService.GetHelpdeskRequest(id);
                model = result.Response;
                // Before the edit form is shown, the loaded model receives the current user, the
                // client time, its Hijri date and the current language.
                model.SetFactoryBeforeEdit(this.CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
            }
            else // add new record
            {
                model = ApiMasterRequestsModel.CreateFactory(this.CurrentUser.UserCode, this.CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                // A user with no employee code gets the new form without a track, because the
                // track lookup below needs an employee code.
                if (!CurrentUser.EmployeeCode.HasValue)
                {
                    return View(model);
                }
                // Looks up the employee's track for this request type. When no track comes back,
                // the model keeps the track fields the factory set.
                var trackResult = await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt, false);
                if (trackResult.Response != null)
                {
                    model.TrackName = trackResult.Response.TrackName;
                    model.TrackCode = trackResult.Response.TrackId.GetValueOrDefault();
                }
            }


            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15679, 15680 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            if (!ModelState.IsValid)
            {
                // Invalid posted data is reported as JSON with status false, before any service
                // call.
                return this.Json(new { status = false, message = this.GetModelError() });
            }

            // make sure cannot edit a request is not open or the current user is not the creater
            if (model.MasterRequestCode != null)
            {
                var storedResult = await _apiWorkFlowService.GetHelpdeskRequest(model.MasterRequestCode.Value);
                var storedModel = storedResult?.Response;
                // The checks use the stored copy, not the posted values. Editing is refused when
                // that copy cannot be read, already has an approval, has a main type other than 0,
                // or was created by a different user.
                if (storedModel == null || storedModel.HaveAnyApproval || storedModel.MainType != 0 || storedModel.CreatedBy != CurrentUser.UserCode)
                {
                    return this.Json(new { status = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }

            // A null code means a new request. The flag is kept because only adds call
            // StartWorkFlowHub below.
            bool isAdd = model.MasterRequestCode == null;

            // Overwritten, so a posted model is always saved under the helpdesk request type.
            model.RequestTypeCode = RequestTypeInt;
            var result =  isAdd ? await _apiWorkFlowService.AddHelpdeskRequest(model) : await _apiWorkFlowService.EditHelpdeskRequest(model, model.MasterRequestCode.Value);

            if (!result.IsSucceded)
            {
                return this.Json(new { status = false, message = result.Message });
            }


            // Only a newly added request calls StartWorkFlowHub. A successful edit returns without
            // it.
            if (isAdd)
                StartWorkFlowHub(RequestType.HelpdeskRequest);

            return this.Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15681 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var result = await _apiWorkFlowService.RemoveHelpdeskRequest(id);
                if (!result.IsSucceded)
                {
                    // A service failure returns its message and status code through the shared
                    // failure response, and StartWorkFlowHub is not called.
                    return this.ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);
                }

                StartWorkFlowHub(RequestType.HelpdeskRequest);

                return this.Json(new { status = true, message = ValidationMessageRes.DeleteSuccess });

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EXCEPTION, "Delete Training Course Request Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }

        }

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var result = await _apiWorkFlowService.GetMasterRequestsSignatures(id);

            List<ApiMasterRequestsSignatureModel> model = result.Response;
            return PartialView("_RequestSignaturesStatus", model);
        }

        public async Task<ActionResult> Details(int id)
        {
            var result = await _apiWorkFlowService.GetHelpdeskRequestDetails(id);

            ApiMasterRequestsModel model = result.Response;
            if (model != null)
            {
                if (model.MainType > 0)
                {
                    // When the main type is above 0, the helpdesk data is taken from the parent
                    // request's navigation. The parent link is then cleared before rendering.
                    model.HelpdeskRequestNavigation = model.ParentRequestNavigation.HelpdeskRequestNavigation;
                    model.ParentRequestNavigation = null;
                }
            }

            return PartialView(model);
        }

        public async Task<ActionResult> HelpdeskStatus(int id)
        {
            var result = await _apiWorkFlowService.GetHelpdesk(id);
            // A failed call renders the view with an empty model instead of an error.
            HelpdeskRequestModel model = result.IsSucceded ? result.Response : new HelpdeskRequestModel();

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15684 })]
        public async Task<ActionResult> Cancel(int id)
        {
            // These stay false and empty when the service reports failure without throwing.
            bool status = false;
            string message = string.Empty;
            var clientDateTime = this.GetClientDateTime(DateTime.UtcNow);
            try
            {
                ApiMasterRequestsModel model = new ApiMasterRequestsModel();
                // The cancel model is built from the request id, the current user, and the client
                // time with its Hijri date.
                model.CreateFactoryForCancelRequest(id, this.CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));

                var result = await _apiWorkFlowService.CancelRequest(model);
                if (result.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.EXCEPTION, "Cancel Social Care Request Request Error");
            }

            // This sits after the try/catch, so it runs whatever the outcome, including a failed
            // or thrown cancel.
            StartWorkFlowHub(RequestType.HelpdeskRequest);

            return Json(new { status, message }, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15693 })]
        public async Task<ActionResult> CreateWorkItem(int id)
        {
            var result = await _apiWorkFlowService.CreateWorkItem(id);
            if (!result.IsSucceded)
            {
                return this.ResponseFailedMessage<WFCommonRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The browser caches the type list for 60 seconds, so repeated loads within a minute do
        /// not reach this action.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetHelpdeskTypes()
        {
            var result =  await _apiWorkFlowService.GetHelpdeskTypes();
            if (!result.IsSucceded)
            {
                return this.ResponseFailedMessage<WFCommonRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
