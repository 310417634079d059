/*
 * Handles client task-force workflow requests through IApiWorkFlowService: a searchable grid, a
 * create/edit form, saving, deleting, cancelling, and read-only views of signatures and details.
 * The constructor puts header data built from this request type on the service's integration
 * manager before any action runs. A save first checks that a stored request may still be edited
 * and that the model is valid. It then loads staged attachment files into the model as base64,
 * deletes the local copies, and calls add or edit. Successful saves, and deletes and cancels that
 * reach their end, call StartWorkFlowHub for this request type.
 */
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using BLL.Base;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ClientRequestsDto;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ClientTaskForceRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type for this controller; its int form feeds the search filter, the header
        /// data and each saved model's RequestTypeCode.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ClientTaskForceRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;

        public ClientTaskForceRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15408 })]
        public ActionResult Index()
        {
            // Branch list for the index view, read with the current connection, client code and
            // language.
            BLL.ConsolidatedDashboard.BranchRepository branchRepository = new BLL.ConsolidatedDashboard.BranchRepository(this.AppConnectionString, this.ClientCode, this.CurrentLanguage);
            ViewBag.Branches = branchRepository.GetAll();
            return View();
        }

        public async Task<ActionResult> ClientTaskForceRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The search is always limited to the current user and this request type, whatever the
            // client posted.
            searchModel.SrchUserId = this.CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType;
            searchModel.SrchRequestType = RequestTypeInt;

            // Convert Kendo DataSourceRequest to PagingRequest
            searchModel.PagingRequest = this.ConvertDataSourceRequestToPagingRequest(request);
            // A null Response becomes an empty list, so the grid gets an empty result instead of
            // failing.
            List<ApiClientMasterRequestsModel> resp = (await this._apiWFService.GetSearchClientTaskForceRequest(searchModel)).Response;
            if (resp == null)
            {
                resp = new List<ApiClientMasterRequestsModel>();
            }
            // ToDataSourceResult applies the Kendo request's paging, sorting and filtering to the
            // returned list.
            return Json(resp.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15409, 15410 })]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local time, stamped in both Gregorian and Hijri form on new or edited models.
            DateTime clientDate = GetClientDateTime(DateTime.UtcNow);

            ApiClientMasterRequestsModel model;
            if (id != null)
            {
                model = (await this._apiWFService.GetClientTaskForceRequest(id.GetValueOrDefault())).Response;

                model.SetFactoryBeforeEdit(this.CurrentUser.UserCode, clientDate, DateUtilities.ConvertDateToHijri(clientDate), this.CurrentLanguage);
            }
            else
            {
                // A new request defaults to the user's selected branch and gets an empty
                // task-force part so the form has something to bind to.
                model = ApiClientMasterRequestsModel.CreateFactory(this.CurrentUser.UserCode, null, clientDate, DateUtilities.ConvertDateToHijri(clientDate));
                model.FromBranchCode = this.CurrentUser.SelectedBranchId;
                model.TaskForceRequestNavigations = new ClientTaskForceRequestModel();
            }
            return PartialView(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15412 })]
        [HttpPost]
        public async Task<ActionResult> Save(ApiClientMasterRequestsModel model)
        {
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            // Edits are allowed only when the stored request exists, has no approval, has MainType
            // 0 and was created by the current user. This runs before ModelState validation.
            if (model.MasterRequestCode != null)
            {
                ApiClientMasterRequestsModel storedRequest = (await this._apiWFService.GetClientTaskForceRequest(model.MasterRequestCode.GetValueOrDefault())).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != 0 || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new Tuple<bool, string>(false, WFCommonRes.MsgCantEditRequestHaveAction));
                }
            }
            if (ModelState.IsValid == false)
            {
                return Json(new Tuple<bool, string>(false, GetModelError()));
            }
            var msg = string.Empty;

            // The request type is set on the server and overrides any posted value.
            model.RequestTypeCode = RequestTypeInt;
            if (model.WfMasterRequestsFiles?.Any() == true)
            {
                var localStorageManagement = new LocalStorageManagement();
                model.WfMasterRequestsFiles.ForEach(p =>
                {
                    // Empty names, "." and "..", and names containing invalid file-name characters
                    // are skipped. On Windows those characters include both slashes, so a name
                    // such as "..\x" is ignored.
                    if (!IsPlainFileName(p.FileName))
                    {
                        return;
                    }

                    var filePath = GetWorkFlowSourceFileAttachment(p.FileName);

                    // If the staged file is missing, Filebase64 keeps whatever was posted. If it
                    // exists, it is deleted before the API call, so a failed save leaves no local
                    // copy.
                    if (System.IO.File.Exists(filePath))
                    {
                        byte[] fileBytes = localStorageManagement.ReadFile(filePath);
                        p.Filebase64 = Convert.ToBase64String(fileBytes, 0, fileBytes.Length);
                        System.IO.File.Delete(filePath);
                    }
                });
            }

            WebApiResponse<MasterRequestPostResponseModel> resp;
            // A posted MasterRequestCode chooses edit; its absence chooses add.
            if (model.MasterRequestCode != null)
            {
                resp = await this._apiWFService.EditClientTaskForceRequest(model, model.MasterRequestCode);
            }
            else
            {
                resp = await this._apiWFService.AddClientTaskForceRequest(model);
            }

            // On failure the API's message is returned and the workflow hub is not started.
            if (!resp.IsSucceded)
            {
                return Json(new Tuple<bool, string>(false, resp.Message));
            }
            msg = ValidationMessageRes.SaveSuccessWithSendingEmail;

            this.StartWorkFlowHub(RequestType.ClientTaskForceRequest);
            return Json(new Tuple<bool, string>(resp.IsSucceded, msg));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15411 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool IsSuccessfull;
            string Msg;
            try
            {
                ApiClientMasterRequestsModel request = (await this._apiWFService.GetClientTaskForceRequest(id)).Response;
                // Unlike Save, this guard does not check MainType. A null Response throws here and
                // ends in the catch as GeneralError.
                if (request.HaveAnyApproval || request.CreatedBy != this.CurrentUser.UserCode)
                {
                    return Json(new Tuple<bool, string>(false, WFCommonRes.MsgCantDeleteRequestHaveAction));
                }

                if ((await this._apiWFService.RemoveClientTaskForceRequest(id)).IsSucceded)
                {
                    IsSuccessfull = true;
                    Msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    IsSuccessfull = false;
                    Msg = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception e)
            {
                IsSuccessfull = false;
                Msg = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Delete Task Force Request Request Error", false);
            }

            // Runs after success, failure and caught exceptions; only the early refusal above
            // skips it.
            this.StartWorkFlowHub(RequestType.ClientTaskForceRequest);
            return Json(new Tuple<bool, string>(IsSuccessfull, Msg));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15421 })]
        public async Task<ActionResult> Cancel(int id, string sectionCode)
        {
            bool IsSuccessfull = false;
            var msg = string.Empty;

            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                ApiClientMasterRequestsModel apiClientMasterRequests = new ApiClientMasterRequestsModel();
                // Builds the cancel payload from the id, current user, both date forms and the
                // caller's section code.
                apiClientMasterRequests.CreateFactoryForCancelRequest(id, this.CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), sectionCode);
                var resp = await this._apiWFService.CancelClientRequest(apiClientMasterRequests);
                if (!resp.IsSucceded)
                {
                    // An API failure returns its message without starting the hub. Exceptions are
                    // logged, and the hub is still started below.
                    return Json(new Tuple<bool, string>(false, resp.Message), JsonRequestBehavior.AllowGet);
                }
                msg = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                IsSuccessfull = true;
            }
            catch (Exception e)
            {
                IsSuccessfull = false;
                msg = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Exception, "Cancel Task Force Request Error", false);
            }

            this.StartWorkFlowHub(RequestType.ClientTaskForceRequest);
            return Json(new Tuple<bool, string>(IsSuccessfull, msg), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // The signature list is rendered by the shared client-request signatures partial.
            List<ApiClientMasterRequestsSignatureModel> resp = (await this._apiWFService.GetClientMasterRequestsSignatures(id)).Response;
            return PartialView("_ClientRequestSignaturesStatus", resp);
        }

        public async Task<ActionResult> Details(int id)
        {
            // Details come from a separate details call, not from the one used to load the edit
            // form.
            ApiClientMasterRequestsModel resp = (await this._apiWFService.GetClientTaskForceRequestDetails(id)).Response;
            return PartialView(resp);
        }

        /// <summary>
        /// Reports whether a client-supplied attachment name is a bare file name that can be joined
        /// to the staging folder.
        /// </summary>
        private static bool IsPlainFileName(string fileName)
        {
            return !string.IsNullOrEmpty(fileName)
                && fileName != "."
                && fileName != ".."
                && fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0;
        }
    }
}
