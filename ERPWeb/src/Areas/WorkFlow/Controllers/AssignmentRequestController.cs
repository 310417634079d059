/*
 * Serves the assignment-request screens of the workflow area: a searchable grid, an add/edit form,
 * details, signature status, cancel and delete, plus two lookup lists for the form. Every action
 * forwards to the injected IApiWorkFlowService, whose integration manager receives request-type
 * header data once, in the constructor. Reads are scoped to the current user and the assignment
 * request type. Writes answer with a JSON object holding success and message. Delete and Cancel
 * always call StartWorkFlowHub with the assignment type, while Save calls it only after a
 * successful add or edit.
 */
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using DALTATO.Integration.Exceptions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using BLL.Base;
using Models.Common;
using WFTypeModel = Models.WorkFlow.ApiDto.ApiRequestTypeModel;
using BasisModel = Models.Payroll.BasicData.BasisModel;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class AssignmentRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type for this controller; its int code goes into the service header, the
        /// grid search and every saved model.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.AssignmentRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;

        public AssignmentRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Header data built from the request type code is stored on the service's integration
            // manager before any action runs.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSec.Privilege.AssignmentRequestSearch })]
        [Audit]
        public async Task<ActionResult> Index()
        {
            // Only a null response is checked here; the request type itself is not passed to the
            // view.
            WebApiResponse<WFTypeModel> response = await _apiWFService.GetRequestType(RequestTypeInt);

            if (response == null)
                return View(ApiResponseFailure);

            return View();
        }

        public async Task<ActionResult> AssignmentRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are set on the server, replacing any values the client posted,
            // so the grid only ever lists this user's assignment requests.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // Kendo's page, size and sort settings are converted into the paging request the
            // service expects.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<AssignmentRequestOutPutGridModel>>  response = await _apiWFService.GetSearchAssignmentRequest(searchModel);
            PagingResult<AssignmentRequestOutPutGridModel> outPutModel = response.Response;

            // A null result becomes an empty page, so the grid receives an empty data set instead
            // of failing on null.
            if (outPutModel == null)
                outPutModel = new PagingResult<AssignmentRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(outPutModel), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Save Assignment Request
        /// </summary>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.AssignmentRequestEdit, DALTATOSec.Privilege.AssignmentRequestAdd })]
        public async Task<ActionResult> Save(int? id)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;

            // An id means edit: the stored request is loaded and stamped with the editing user,
            // client time, its Hijri form and the current language.
            if (id != null)
            {
                model = (await _apiWFService.GetAssignmentRequest(id)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime
                    ,DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
            }
            else
            {
                // New request: the factory gets the current user, no request code and the client
                // date in both Gregorian and Hijri form.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, null
                    , clientDateTime ,DateUtilities.ConvertDateToHijri(clientDateTime));
                // An empty navigation object gives the form's assignment-specific fields something
                // to bind to.
                model.AssignmentRequestNavigations = new AssignmentRequestModel();
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.AssignmentRequestSave })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            // The edit guard reads the stored copy, not the posted fields. It rejects a missing
            // request, one with any approval, a nonzero MainType, or one created by another user.
            // For example, a request created by user A and posted by user B returns
            // MsgCantEditRequestHaveAction.
            if (model.MasterRequestCode != null)
            {
                ApiMasterRequestsModel storedRequest = (await _apiWFService.GetAssignmentRequest(model.MasterRequestCode)).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != 0 || storedRequest.CreatedBy != CurrentUser.UserCode)
                    return Json(new { success = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
            }

            // Model validation runs only after the edit guard has passed.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            var message = string.Empty;
            // The request type is forced on the model whatever the client sent.
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<MasterRequestPostResponseModel> response;
            
            // A non-null MasterRequestCode selects edit; null selects add.
            if (model.MasterRequestCode != null)
                response = await _apiWFService.EditAssignmentRequest(model, model.MasterRequestCode);
            else
                response = await _apiWFService.AddAssignmentRequest(model);

            // On failure the service's message is returned as is, and the workflow hub is not
            // called.
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message});
            }

            message = ValidationMessageRes.SaveSuccessWithSendingEmail;

            StartWorkFlowHub(RequestType.AssignmentRequest);

            // success is always true at this point, because failures returned above.
            return Json(new { success = response.IsSucceded, message = message });
        }

        /// <summary>
        /// Delete Assignment Request
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.AssignmentRequestDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            var status = false;
            var message = string.Empty;

            try
            {
                WebApiResponse<bool> response;
                response = await _apiWFService.RemoveAssignmentRequest(id);

                // A failed delete shows the service's own message rather than a fixed text.
                if (response.IsSucceded)
                {
                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = response.Message;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Assignment Request Request Error");
            }

            // The hub is called after every delete attempt, whether it succeeded, failed or threw.
            StartWorkFlowHub(RequestType.AssignmentRequest);

            return Json(new { success = status, message = message });
        }

        /// <summary>
        /// Cancel Assignment Request
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.AssignmentRequestCancel })]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            var message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                // The cancel model is built from the request id, the current user and the client
                // time in Gregorian and Hijri form.
                var model = new ApiMasterRequestsModel();
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode
                    , clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));

                var response = await _apiWFService.CancelRequest(model);

                // A response that is not successful but throws nothing leaves status false and
                // message empty.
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
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Assignment Request Request Error");
            }

            StartWorkFlowHub(RequestType.AssignmentRequest);

            return Json(new { success = status, message = message }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Request signatures status
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // The signature list is passed to the _RequestSignaturesStatus partial exactly as
            // returned, without a null check.
            List<ApiMasterRequestsSignatureModel> requestSignatures = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", requestSignatures);
        }

        public async Task<ActionResult> Details(int id)
        {
            ApiMasterRequestsModel model = (await _apiWFService.GetAssignmentRequestDetails(id)).Response;
            return PartialView(model);
        }

        #region " Assignment request combos "

        /// <summary>
        /// Client-side output cache: the browser may reuse this list for up to 60 seconds without
        /// calling the action again.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAssignmentRequestBandSalary()
        {
            List<BasisModel> list = (await _apiWFService.GetAssignmentRequestBandSalary()).Response;
            // A null list becomes an empty one, so the combo receives a JSON empty array.
            if (list == null)
                list = new List<BasisModel>();

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetAssignmentRequestContracts()
        {
            // Same client caching and null handling as the band salary list.
            List<ContractModel> list = (await _apiWFService.GetAssignmentRequestContracts()).Response;
            if (list == null)
                list = new List<ContractModel>();
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
