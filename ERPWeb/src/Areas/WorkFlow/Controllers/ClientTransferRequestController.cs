using BLL.ConsolidatedDashboard;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.ClientRequestsDto;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using Models.Personal;
using BLL.Base;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ClientTransferRequestController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.ClientTransferRequest;
        private const int RequestTypeInt = 62;

        private readonly IApiWorkFlowService _apiWFService;

        public ClientTransferRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;

            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        // GET: WorkFlow/ClientTransferRequest/Index
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15393 })]
        [Audit]
        public ActionResult Index()
        {
            BranchRepository managerBranch = new BranchRepository(AppConnectionString, ClientCode, CurrentLanguage);
            ViewBag.Branches = managerBranch.GetAll();
            return View();
        }

        #region CRUD

        /// <summary>
        /// Action called from kendo grid to get client transfer request
        /// </summary>
        /// <param name="request">Object contains all information like sort, filter and aggration</param>
        /// <param name="searchModel">Model contains all search fields object</param>
        public async Task<ActionResult> ClientTransferRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var models = (await _apiWFService.GetSearchClientTransferRequest(searchModel)).Response;

            if (models == null)
            {
                models = new List<ApiClientMasterRequestsModel>();
            }
            return Json(models.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Action called for add/Edit client transfer request
        /// </summary>
        /// <param name="id">RequestId value used if pass only for edit only</param>
        /// <returns>Partial view contains all information about client transfer request</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15394, 15395 })]
        public async Task<ActionResult> Save(int? id)
        {
            var dt = GetClientDateTime(DateTime.UtcNow);
            ApiClientMasterRequestsModel model;
            if (id != null)
            {
                
                model = (await _apiWFService.GetClientTransferRequest(id.Value)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, dt, dt.ConvertDateToHijri(), CurrentLanguage);
            }
            else
            {
                model = ApiClientMasterRequestsModel.CreateFactory(CurrentUser.UserCode, null, dt, dt.ConvertDateToHijri());
                //set branch code
                model.FromBranchCode = CurrentUser.SelectedBranchId;
                model.TransferRequestNavigations = new ClientTransferRequestModel();
            }
            return PartialView(model);
        }

        /// <summary>
        /// Action called for add/Edit client transfer request
        /// </summary>
        /// <param name="model">Model contains all fields for client transfer request</param>
        /// <returns>Json object contains flag request add/edit or not with message </returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15397 })]
        public async Task<ActionResult> Save(ApiClientMasterRequestsModel model)
        {
            var dt = GetClientDateTime(DateTime.UtcNow);

            if (model.MasterRequestCode != null)
            {
                // Check If user try to edit a request and it's final before it will return error
                var storedModel = (await _apiWFService.GetClientTransferRequest(Convert.ToInt32(model.MasterRequestCode))).Response;
                if (storedModel == null || storedModel.HaveAnyApproval || storedModel.MainType !=  MainTransactionTypeEnum.Request || storedModel.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, msg = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }

            if (!ModelState.IsValid)
            {
                return Json(new { success = false, msg = GetModelError() });
            }

             string msg = "";

            model.RequestTypeCode = RequestTypeInt;
            if (model.WfMasterRequestsFiles?.Any() ?? false)
            {
                LocalStorageManagement _localStorageManagement = new LocalStorageManagement();
                model.WfMasterRequestsFiles.ForEach(p =>
                {
                    var sourceFile = GetWorkFlowSourceFileAttachment(p.FileName);
                    if (System.IO.File.Exists(sourceFile))
                    {
                        var fileBytes = _localStorageManagement.ReadFile(sourceFile);
                        p.Filebase64 = Convert.ToBase64String(fileBytes, 0, fileBytes.Length);
                        System.IO.File.Delete(sourceFile);
                    }
                });
            }

            WebApiResponse<MasterRequestPostResponseModel> result;

            if (model.MasterRequestCode != null)
            {
                result = await _apiWFService.EditClientTransferRequest(model, model.MasterRequestCode);
            }
            else
            {
                result = await _apiWFService.AddClientTransferRequest(model);
            }

            // add the request request
            if (!result.IsSucceded)
            {
                return Json(new { success = false, msg = result.Message.ToString() });
            }
            msg = ValidationMessageRes.SaveSuccessWithSendingEmail;

            StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new { success = result.IsSucceded, msg = msg });
        }

        /// <summary>
        /// Action called for delete client transfer request
        /// </summary>
        /// <param name="id">Request id</param>
        /// <returns>Json object contains flag client transfer request delete or not with message </returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15396 })]
        public async Task<ActionResult> Delete(int id)
        {

            var isSuccededFlag = false;
            var msg = string.Empty;
            try
            {

                var model = (await _apiWFService.GetClientTransferRequest(id)).Response;
                if (model.HaveAnyApproval || model.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, msg = WFCommonRes.MsgCantDeleteRequestHaveAction });
                }

                var result = await _apiWFService.RemoveClientTransferRequest(id);
                // delete the request request
                if (result.IsSucceded)
                {
                    isSuccededFlag = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSuccededFlag = false;
                    msg = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                isSuccededFlag = false;
                msg = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.UI, "Delete Client Transfer Request Request Error", false);

            }
            StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(new { success = isSuccededFlag, msg = msg });

        }

        /// <summary>
        /// Action called for cancel request
        /// </summary>
        /// <param name="id">Request id</param>
        /// <param name="sectionCode">Section code related to request</param>
        /// <returns>Json object contains flag The Client transfer request Completed or not with message </returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15398 })]
        public async Task<ActionResult> Cancel(int id, string sectionCode)
        {

            var isSuccededFlag = false;
            var msg = string.Empty;

            var dt = GetClientDateTime(DateTime.UtcNow);

            try
            {
                //Create Factory for cancel request
                ApiClientMasterRequestsModel model = new ApiClientMasterRequestsModel();
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, dt, dt.ConvertDateToHijri(), sectionCode);

                //Cancel request
                var result = await _apiWFService.CancelClientRequest(model);
                if (!result.IsSucceded)
                {
                    return Json(new { success = false, msg = result.Message.ToString() }, JsonRequestBehavior.AllowGet);
                }

                msg = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                isSuccededFlag = true;
            }
            catch (Exception ex)
            {
                isSuccededFlag = false;
                msg = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.UI, "Cancel Client Transfer Request Error", false);
            }

            StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new { success = isSuccededFlag, msg = msg }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Action called for get client transfer request status
        /// </summary>
        /// <param name="id">Request id</param>
        /// <returns>Partial view contains all request signatures and details</returns>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var result = (await _apiWFService.GetClientMasterRequestsSignatures(id)).Response;
            return PartialView("_ClientRequestSignaturesStatus", result);
        }

        /// <summary>
        /// Action called for get client transfer request Details
        /// </summary>
        /// <param name="id">Request id</param>
        /// <returns>Partial view contains all request Details</returns>
        public async Task<ActionResult> Details(int id)
        {
            var model = (await _apiWFService.GetClientTransferRequestDetails(id)).Response;
            return PartialView(model);
        }

        #endregion
    }
}
