/*
 * Serves the renew-contract-request screens of the workflow area: grid search, single add/edit,
 * details, cancel, delete, a print report, contract documentation, and a bulk screen that creates
 * one request per selected employee. All data comes through IApiWorkFlowService, which receives
 * request-type header data in the constructor. Writes answer with a JSON success and message pair.
 * Save, delete and cancel call StartWorkFlowHub with the renew-contract type, while
 * DocumentContract does not. The bulk SaveEmployees looks up each employee's track before adding,
 * skips employees that have none, and folds the per-row outcomes into one combined result.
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

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class RenewContractRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type; its int code is used in the header, the search, the track lookups
        /// and every saved model.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.RenewContractRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWFService;

        public RenewContractRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Header data is built from the request type code and stored on the service's
            // integration manager before any action runs.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        // GET: WorkFlow/RenewContractRequest
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { DALTATOSec.Privilege.RenewContractRequestSearch })]
        [Audit]
        public async Task<ActionResult> Index()
        {
            // Asks the service which print report belongs to this request type.
            WebApiResponse<int> response = await _apiWFService.GetRequestTypePrint(RequestTypeInt);

            // A null response shows the failure view and skips setting the print value.
            if (response == null)
                return View(ApiResponseFailure);

            int RequestTypeRepoPrint = response.Response;

            // The view reads RequestTypeRepoPrint from the ViewBag to choose the print report.
            ViewBag.RequestTypeRepoPrint = RequestTypeRepoPrint;
            return View();
        }

        [HttpPost]
        public async Task<ActionResult> RenewContractRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and type are set on the server, replacing posted values, so the search stays
            // limited to this user's renew-contract requests.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<PagingResult<RenewContractRequestOutPutGridModel>> response = await _apiWFService.GetSearchRenewContractRequest(searchModel);
            PagingResult<RenewContractRequestOutPutGridModel> outPutModel = response.Response;

            // A null page becomes an empty result, so the grid renders no rows instead of failing.
            if (outPutModel == null)
                outPutModel = new PagingResult<RenewContractRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(outPutModel), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Save Renew Contract Request
        /// </summary>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.RenewContractRequestEdit, DALTATOSec.Privilege.RenewContractRequestAdd })]
        public async Task<ActionResult> Save(int? id)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;

            // Edit: the stored request is loaded and stamped with the editing user, client time,
            // its Hijri form and the language.
            if (id != null)
            {
                model = (await _apiWFService.GetRenewContractRequest(id)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime
                    , DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
            }
            else
            {
                // New: no navigation object is created here, unlike the assignment form.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, null
                    , clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.RenewContractRequestSave })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            if (model.MasterRequestCode != null)
            {
                // This guard tests the HaveAnyApproval, MainType and CreatedBy values carried in
                // the posted model itself. Any approval, a nonzero MainType or another creator
                // returns MsgCantEditRequestHaveAction.
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                    return Json(new { success = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
            }

            // Validation runs only after the edit guard.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            var message = string.Empty;
            // The request type is forced on the model before the service call.
            model.RequestTypeCode = RequestTypeInt;

            WebApiResponse<MasterRequestPostResponseModel> response;

            // MasterRequestCode picks edit when set and add when null.
            if (model.MasterRequestCode != null)
                response = await _apiWFService.EditRenewContractRequest(model, model.MasterRequestCode);
            else
                response = await _apiWFService.AddRenewContractRequest(model);

            // A service failure returns its message, and the hub is not called.
            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message });
            }

            message = ValidationMessageRes.SaveSuccessWithSendingEmail;

            StartWorkFlowHub(RequestType.RenewContractRequest);

            // success is true here, since failures returned above.
            return Json(new { success = response.IsSucceded, message = message });
        }

        /// <summary>
        /// Delete Renew Contract Request
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.RenewContractRequestDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            var status = false;
            var message = string.Empty;

            try
            {
                WebApiResponse<bool> response;
                response = await _apiWFService.RemoveRenewContractRequest(id);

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
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete RenewContract Request Request Error");
            }

            // The hub is called after every delete attempt, whatever its outcome.
            StartWorkFlowHub(RequestType.RenewContractRequest);

            return Json(new { success = status, message = message });
        }

        /// <summary>
        /// Cancel Renew Contract Request
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.RenewContractRequestCancel })]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            var message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                // The cancel model carries the id, the current user and the client time in both
                // calendars.
                var model = new ApiMasterRequestsModel();
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode
                    , clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));

                var response = await _apiWFService.CancelRequest(model);

                // Without an exception, a failed cancel returns success false with an empty
                // message.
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
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel RenewContract Request Request Error");
            }

            StartWorkFlowHub(RequestType.RenewContractRequest);

            return Json(new { success = status, message = message }, JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> Details(int id)
        {
            ApiMasterRequestsModel model = (await _apiWFService.GetRenewContractRequestDetails(id)).Response;
            // Signature files are copied to the ViewBag in addition to the model; this line
            // assumes Response is not null.
            ViewBag.MasterRequestsSignatureFiles = model.MasterRequestsSignatureFiles;
            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.ConfirmDocumentContract })]
        public async Task<ActionResult> DocumentContract(int id, bool isDocumented)
        {
            // Starts as failed with the SaveFailed text; it changes only when the service reports
            // success.
            var status = false;
            var message = ValidationMessageRes.SaveFailed;

            try
            {
                WebApiResponse<bool> response;
                // The same service call is made whether isDocumented is true or false; the flag
                // only chooses which success text is returned.
                response = await _apiWFService.DocumentContract(id);

                if (response.IsSucceded)
                {
                    // isDocumented true gives the cancel-documentation text and false gives the
                    // documentation text, so the flag reflects the state before the toggle.
                    message = isDocumented ? RenewContractRequestRes.CancelDocumentContractSaveSuccess
                        : RenewContractRequestRes.DocumentContractSaveSuccess;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Contract Request Request Error");
            }

            return Json(new { success = status, message = message }, JsonRequestBehavior.AllowGet);
        }

        #region " Report "
        public ActionResult Report(int id)
        {
            // The report partial receives the request id through ViewBag.RequestCode.
            ViewBag.RequestCode = id;
            return PartialView();
        }

        #endregion


        #region " Employee renew contract "

              [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.RenewContractRequestEdit })]
        public  ActionResult SaveEmployees( )
        {
            return View();
        }
               /// <summary>
               /// Returns the whole matching employee list; Kendo's ToDataSourceResult then pages,
               /// sorts and filters it in memory.
               /// </summary>
               [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.RenewContractRequestEdit })]
        public async Task<ActionResult> EmployeeRenewContract_Read([DataSourceRequest] DataSourceRequest request, GetEmployeesRenewContractModel search)
        {
            List<ApiRenewContractRequestViewModel> list = (await _apiWFService.SearchEmployeeRenewContract(search)).Response;

            // A null list becomes empty, so the grid shows no employees.
            if (list == null)
                list = new List<ApiRenewContractRequestViewModel>();

            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { DALTATOSec.Privilege.RenewContractRequestSave })]
        public async Task<ActionResult> SaveEmployees(RenewContractRequestViewModel viewModel)
        {
            // One client timestamp is shared by every request created in this batch.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            var message = string.Empty;
            var success = true;
            bool anyException = false;
            var savedRequestCount = 0;
            // Holds the last add response; when no add runs it stays this empty instance, which
            // the final messages still read.
            WebApiResponse<MasterRequestPostResponseModel> response = new WebApiResponse<MasterRequestPostResponseModel>();

            foreach (var itemEmployeeRenewContract in viewModel.EmployeesRenewContract)
            {
                // Each employee's workflow track is looked up separately for this request type.
                WebApiResponse<ApiTrackModel> trackResponse = await _apiWFService.GetEmployeeTrack(itemEmployeeRenewContract.EmployeeCode, RequestTypeInt, false);
                ApiTrackModel track = trackResponse.Response;
                // A null track is replaced with an empty model, so the TrackId lookup below can
                // run without a null reference.
                if (track == null)
                    track = new ApiTrackModel();

                // One new master request per employee: the contract code comes from the batch,
                // while dates, notes and files come from the employee's row.
                var master = new ApiMasterRequestsModel()
                {
                    MasterRequestCode = null,
                    MainType = 0,
                    DepartmentApproval = 0,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDateTime,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                    RequestDate = clientDateTime,
                    RequestDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime),
                    EmployeeCode = itemEmployeeRenewContract.EmployeeCode,
                    Notes = itemEmployeeRenewContract.Notes,
                    WfMasterRequestsFiles = itemEmployeeRenewContract.RequestsFiles,
                    TrackCode = track.TrackId.GetValueOrDefault(),
                    RenewContractRequestNavigations=new RenewContractRequestModel() { 
                    ContractCode=viewModel.ContractCode,
                    ContractFromDate=itemEmployeeRenewContract.ContractFromDate,
                    ContractToDate=itemEmployeeRenewContract.ContractToDate,
                }

                };

                // ModelState does not change inside the loop, so an invalid post returns at the
                // first employee, before any request is added.
                if (!ModelState.IsValid)
                {
                    return Json(new { success = false, message = GetModelError() });
                }
                // TrackCode 0 means no track was found: the employee is skipped, and the lookup's
                // message is kept for the summary.
                if (master.TrackCode == 0)
                {
                    message = trackResponse.Message;
                    anyException = true;
                }
                else
                {
                    // Every employee with a track gets a separate add call; one failure does not
                    // stop the rest.
                    response = await _apiWFService.AddRenewContractRequest(master);

                    if (response.IsSucceded)
                        savedRequestCount += 1;

                    if (!response.IsSucceded)
                    {
                        anyException = true;
                        success = false;
                    }
                }
            }

            // Partial success, for example 3 employees with 2 saved and 1 without a track. The
            // reply is success true with the last add message, or the some-rows text if that
            // message is empty.
            if (savedRequestCount > 0 & anyException == true)
            {
                return Json(new
                {
                    success = true
                    ,
                    message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.SaveSuccessWithErrorinSomeRows : response.Message
                });
            }

            // Nothing was saved and something failed: the track message is preferred, falling back
            // to the last add response's message.
            if (savedRequestCount == 0 & anyException == true)
            {
                return Json(new
                {
                    success = false
                    ,
                    message = string.IsNullOrEmpty(message) ? response.Message : message
                });
            }
            // Reached with no failures and no saves, as with an empty employee list.
            if (savedRequestCount == 0)
            {
                return Json(new
                {
                    success = false
                    ,
                    message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.GeneralError : response.Message
                });
            }
            // Reached only after every employee was saved, with no add failure and no missing
            // track.
            if (success == true && anyException == true)
            {
                message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows;
            }
            if (success == true)
            {
                // The hub is called only when the bulk save succeeded, not on the earlier returns.
                StartWorkFlowHub(RequestType.RenewContractRequest);
            }
            // On a full success message is still empty, so the reply carries the plain SaveSuccess
            // text.
            return Json(new
            {
                success = success
                ,
                message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : response.Message
            });
        }
        #endregion
    }
}
