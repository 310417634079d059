/*
 * Serves the health certificate request screens of the workflow area and forwards every read and
 * write to the injected workflow API service. The constructor stamps that service's integration
 * header with this request type before any action runs. The index page and grid read list
 * requests, while the two Save actions build the entry form and then add or edit one master
 * request per submitted employee row. Delete and Cancel remove or cancel a request by id. Save,
 * Delete and Cancel can call StartWorkFlowHub after a change, and the lookup actions feed employee
 * and position lists to the form.
 */
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Models.Base;
using Models.Base.Resources;
using Models.BasicData;
using Models.BasicData.Resources;


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class HealthCertificateRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type for this controller; its int form is used in the header data, the
        /// grid search, the track lookup and each saved master request.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.HealthCertificate;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        #region Variables

        private readonly IApiWorkFlowService _apiWorkFlowService;

        #endregion

        public HealthCertificateRequestController(IApiWorkFlowService apiWorkFlowService)
        {
            #region Variables initialization

            _apiWorkFlowService = apiWorkFlowService;

            // Set in the constructor so that every service call made by any action of this
            // instance carries header data built for the health certificate request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

            #endregion
        }

        #region Action Methods

        #region Request Data

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.HealthCertificateRequest_View })]
        public async Task<ActionResult> Index()
        {
            #region Lookup

            WebApiResponse<IList<HealthCertificateTypeListModel>> lookupResult = await _apiWorkFlowService.GetHealthCertificateTypeList();

            // Only a missing response wrapper counts as failure here; a wrapper whose Response is
            // null still reaches the normal view, with a null ViewBag entry.
            if (lookupResult != null)
            {

                var certificateTypes = lookupResult.Response;

                ViewBag.HealthCertificateType = certificateTypes;

            }
            else
            {
                return View(ApiResponseFailure);
            }
            #endregion

            return View();
        }




        /// <summary>
        /// for kendo read action
        /// </summary>
        /// <param name="request"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.HealthCertificateRequest_View })]
        public async Task<ActionResult> HealthCertificateRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            WebApiResponse<PagingResult<HealthCertificateRequestGridModel>> response;

            #region SearchParams

            // These fields are overwritten from the server side, so the grid is always limited to
            // the signed-in user's code and to this request type. A null main type becomes 0.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType ?? 0;
            searchModel.SrchRequestType = RequestTypeInt;
            // Kendo's page, sort and filter settings are turned into a paging request, so paging
            // is done by the API rather than in memory.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            #endregion

            #region WCF Method

            response = await _apiWorkFlowService.GetSearchHealthCertificateRequest(searchModel);
            var requests = response.Response;
            // A null Response is replaced by an empty paging result, so the grid shows no rows
            // instead of receiving null.
            if (requests == null)
            {
                requests = new PagingResult<HealthCertificateRequestGridModel>();
            }

            #endregion
            return Json(ConvertPagingResultToDataSourceResult(requests), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Create Request



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.HealthCertificateRequest_Add, SecurityPrivilegeCode.HealthCertificateRequest_AddOtherPeople, SecurityPrivilegeCode.HealthCertificateRequest_AddMultiEmployee })]
        public async Task<ActionResult> Save(int id, bool isGroup)
        {

            // A default model is created before the try block, so the view still gets a model if
            // the date setup throws. The catch swallows the error.
            var viewModel = new HealthCertificateRequestSaveGridViewModel();
            try
            {

                viewModel = new HealthCertificateRequestSaveGridViewModel()
                {
                    HealthCertificateTypeCode = id,
                    ExpireDateFrom = GetClientDateTime(DateTime.UtcNow).Date.AddYears(-30),
                    ExpireDateTo = GetClientDateTime(DateTime.UtcNow).Date.AddDays(-1),
                    IsGroup = isGroup
                };

            }
            catch (Exception)
            {

            }

            return View(viewModel);
        }


        [System.Web.Mvc.HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.HealthCertificateRequest_Add, SecurityPrivilegeCode.HealthCertificateRequest_AddOtherPeople, SecurityPrivilegeCode.HealthCertificateRequest_AddMultiEmployee })]
        public async Task<ActionResult> Save(HealthCertificateRequestSaveModel viewModel)
        {
            // One client timestamp is taken for the whole batch, so every row gets the same
            // creation and default request date.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            string message = string.Empty;
            bool success = true;
            // anyException is set by a missing track or a failed service call. success turns false
            // only on a failed call. savedRequestCount counts successful calls, and response keeps
            // the last call's result for the messages at the end.
            bool anyException = false;
            int savedRequestCount = 0;
            WebApiResponse<MasterRequestPostResponseModel> response = new WebApiResponse<MasterRequestPostResponseModel>();
            #region EmployeeTrack

            foreach (var model in viewModel.HealthCertificateRequests)
            {
                // The employee track is resolved separately for each row, using this request type
                // and the certificate type chosen for the whole batch.
                var otherEmpResult = await _apiWorkFlowService.GetOtherEmployeeTrackFromOtherEmp(model.EmployeeCode, RequestTypeInt, viewModel.HealthCertificateTypeCode, false);
                // A failed lookup with no Response is treated the same as a missing track.
                var otherEmployeeTrack = otherEmpResult?.Response?.EmployeeTrackDto;

                if (otherEmployeeTrack == null)
                {
                    // An empty track leaves TrackId null, so TrackCode becomes 0 and the row is
                    // rejected in the validation step.
                    otherEmployeeTrack = new ApiEmployeeTrackModel();
                }

                ApiMasterRequestsModel existingRequest = null;
                if (model.MasterRequestCode != null)
                {
                    // An existing request is loaded only when the row carries a code, so its
                    // creator and creation date can be kept on edit.
                    existingRequest = (await _apiWorkFlowService.GetHealthCertificateRequest(model.MasterRequestCode.Value))?.Response;
                }
                #endregion

                #region Save

                var item = new ApiMasterRequestsModel
                {
                    MasterRequestCode = model.MasterRequestCode == null ? null : model.MasterRequestCode,
                    RequestTypeCode = RequestTypeInt,
                    MainType = (byte)ERPWeb.Helper.MainType.MainRequest,
                    DepartmentApproval = (byte)ERPWeb.Helper.DepartmentApproval.NA,
                    CreatedBy = existingRequest?.CreatedBy ?? CurrentUser.UserCode,
                    CreationDate = existingRequest?.CreationDate ?? clientDateTime,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime, 0),
                    RequestDate = model.RequestDate ?? clientDateTime,
                    RequestDateHijri = DateUtilities.ConvertDateToHijri(model.RequestDate ?? clientDateTime, 0),
                    EmployeeCode = model.EmployeeCode,
                    TrackCode = otherEmployeeTrack.TrackId ?? 0,
                    Notes = model.Notes,
                    WfMasterRequestsFiles = model.RequestsFilesx,
                    HealthCertificateRequestNavigations = new HealthCertificateRequestModel()
                    {
                        HealthCertificateTypeCode = viewModel.HealthCertificateTypeCode,
                        MasterRequestCode = model.MasterRequestCode == null ? null : model.MasterRequestCode,
                        OldExpireDate=model.ExpireDate,
                        OldIssueDate=model.IssueDate,
                        OldIssuePlace=model.IssuePlace,
                        OldEndTrainingDate=model.EndTrainingDate,
                        OldCardNumber=model.CardNumber,
                        OldExpireDateHijri = model.ExpireDate==null?null: DateUtilities.ConvertDateToHijri(model.ExpireDate.Value, 0),
                        OldIssueDateHijri = model.IssueDate==null?null: DateUtilities.ConvertDateToHijri(model.IssueDate.Value, 0),
                        OldEndTrainingDateHijri =model.EndTrainingDate==null?null: DateUtilities.ConvertDateToHijri(model.EndTrainingDate.Value, 0),
                    }
                };

                #endregion

                #region Services

                // validate
                if (!ModelState.IsValid)
                {
                    // ModelState does not change inside the loop, so an invalid model returns on
                    // the first row, after that row's lookups but before any add or edit call.
                    return Json(new { success = false, responseText = GetModelError() });
                }

                #region Validate and save

                // A row without a track is skipped with the track message. It is not counted as
                // saved and does not change success.
                if (item.TrackCode == 0)
                {
                    message = WFCommonRes.EmployeeTrackNotExist;
                    anyException = true;
                }
                else
                {
                    // A present MasterRequestCode selects edit, with that code passed as the key;
                    // otherwise the row is added as a new request.
                    if (item.MasterRequestCode != null)
                    {
                        response = await _apiWorkFlowService.EditHealthCertificateRequest(item, item.MasterRequestCode);
                    }
                    else
                    {
                        response = await _apiWorkFlowService.AddHealthCertificateRequest(item);
                    }

                    if (response.IsSucceded)
                    {
                        savedRequestCount++;
                    }

                    if (!response.IsSucceded)
                    {
                        anyException = true;
                        success = false;
                    }
                }
                #endregion

                #endregion
            }

            #region Return result

            // Results are chosen in order. Say 3 rows are sent, 2 save and 1 has no track: count 2
            // with anyException gives success true and the partial-success text, unless the last
            // response carries a message.
            if (savedRequestCount > 0 & anyException)
            {
                return Json(new
                {
                    success = true,
                    responseText = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.SaveSuccessWithErrorinSomeRows : response.Message
                });
            }
            else if (savedRequestCount == 0 & anyException)
            {
                // Here nothing was saved but something failed. The track message is used when one
                // was set; otherwise the last service response's message is shown.
                return Json(new
                {
                    success = false,
                    responseText = string.IsNullOrEmpty(message) ? response.Message : message
                });
            }
            else if (savedRequestCount == 0)
            {
                // Reached when nothing was saved and nothing failed, which happens for an empty
                // row list. The general error is shown unless the last response has a message.
                return Json(new
                {
                    success = false,
                    responseText = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.GeneralError : response.Message
                });
            }
            if (success && anyException)
            {
                message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows;
            }

            // The earlier branches return whenever anything failed, so at this point at least one
            // row was saved, success is true and the hub is started.
            if (success)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }

            // An empty message produces the standard save-success text.
            return Json(new
            {
                success = success,
                responseText = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : response.Message
            });

            #endregion
        }
        #endregion

        #region Delete
        [System.Web.Mvc.HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.HealthCertificateRequest_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {


                // Removal is done by the API. On failure, its message and status code are passed
                // on to the client.
                var result = await _apiWorkFlowService.RemoveHealthCertificateRequest(id);

                if (result.IsSucceded == false)
                {
                    return ResponseFailedMessage<OrganizationCategoryRes>(result.Message, result.StatusCode);
                }

                // The hub is started only after a successful removal.
                StartWorkFlowHub((RequestType)RequestTypeInt);

                return Json(new
                {
                    success = true,
                    responseText = ValidationMessageRes.DeleteSuccess
                });
            }
            catch (Exception ex)
            {
                // The exception is logged, and the client gets only the general error text.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Delete Training Course Request Error", false);
                return Json(new
                {
                    success = false,
                    responseText = ValidationMessageRes.GeneralError
                });
            }
        }
        #endregion

        #endregion

        #region Signatures

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // The signatures list is passed to the partial view as it is; a null Response reaches
            // the view as a null model.
            var result = await _apiWorkFlowService.GetMasterRequestsSignatures(id);
            List<ApiMasterRequestsSignatureModel> signatures = result.Response;
            return PartialView("_RequestSignaturesStatus", signatures);
        }


        #endregion

        #region Details

        public async Task<ActionResult> Details(int id)
        {
            var result = await _apiWorkFlowService.GetHealthCertificateRequestDetails(id);

            var item = result.Response;

            // For records whose MainType is above MainRequest, the health certificate details hang
            // off the parent request. They are moved onto the item and the parent link is cleared
            // before rendering.
            if (item != null && item.MainType > (byte)ERPWeb.Helper.MainType.MainRequest)
            {
                item.HealthCertificateRequestNavigations = item.ParentRequestNavigation.HealthCertificateRequestNavigations;
                item.ParentRequestNavigation = null;
            }

            return PartialView(item);
        }
        #endregion

        #region Cancel
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.HealthCertificateRequest_Cancel })]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            var message = string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var master = new ApiMasterRequestsModel();
                // The factory fills the cancel fields from the request id, the current user and
                // the client time with its Hijri form.
                master.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime, 0));

                var response = await _apiWorkFlowService.CancelRequest(master);
                // If the call does not succeed, status stays false and the message stays empty, so
                // the client gets a failure with no text.
                if (response.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;//saved && emailsent
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Cancel Social Care Request Request Error", false);
            }
            // This call sits outside the try block, so the hub is started even when the cancel
            // failed or threw.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new { success = status, responseText = message }, JsonRequestBehavior.AllowGet);

        }
        #endregion

        #region Lookup
        /// <summary>
        /// The client may cache the response for 60 seconds, so repeated calls with the same type
        /// code within a minute can be answered by the browser.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GethealthCertificateEmployeesByUserPosition(int healthCertificateTypeCode)
        {
            var result = await _apiWorkFlowService.GethealthCertificateEmployeesByUserPosition(healthCertificateTypeCode);
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<WFCommonRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }


        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetPositionsHealthCertificate()
        {
            var result = await _apiWorkFlowService.GetPositionsHealthCertificate();
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<WFCommonRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike the request grid, this list is fetched in full and then paged, sorted and
        /// filtered in memory by ToDataSourceResult. A null Response becomes an empty list.
        /// </summary>
        public async Task<ActionResult> GetHealthCardEmployees_Read([DataSourceRequest] DataSourceRequest request, HealthCardEmployeesSerachModel searchModel)
        {
            var response =await _apiWorkFlowService.GetHealthCardEmployees_Read(searchModel);

            var item = response.Response;

            if (item == null)
            {
                item = new List<HealthCertificateRequestSaveGridViewModel>();

            }
            return Json(item.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        [HttpGet]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { SecurityPrivilegeCode.HealthCertificateRequest_Edit })]
        public async Task<ActionResult> SaveOther(int? id, int HealthCertificateType)
        {
            ApiMasterRequestsModel viewModel;

            if (id != null)
            {
                viewModel = (await _apiWorkFlowService.GetHealthCertificateRequest(id.Value)).Response;
            }
            else
            {
                viewModel = new ApiMasterRequestsModel();
            }
            if(viewModel.HealthCertificateRequestNavigations == null)
            {
                viewModel.HealthCertificateRequestNavigations = new HealthCertificateRequestModel();
            }
            viewModel.HealthCertificateRequestNavigations.HealthCertificateTypeCode = HealthCertificateType;
            // AJAX calls get only the partial form, while normal navigation gets the full view
            // around the same model.
            if (Request.IsAjaxRequest())
            {
                return PartialView(viewModel);
            }
            return View(viewModel);

        }




        #endregion
    }
}
