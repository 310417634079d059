/*
 * Serves the pages and JSON endpoints for residence requests in the workflow area, passing its
 * reads and writes to the injected workflow API service and shaping the replies for Kendo grids,
 * views and partial views. The constructor sets the service's integration header to the residence
 * request type before any action uses the service. Grid reads turn Kendo paging into the API's
 * paging request and back. The bulk save builds and posts one master request per listed employee.
 * Successful saves, deletes and cancels notify the workflow hub. The two report actions only put a
 * filter string in ViewBag for the report view.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using Models.Base;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using ERPWeb.Helper;
using BLL.Base;
using BLL.Common;
using Microsoft.AspNet.SignalR;
using System.Net.Http.Headers;
using DALTATOArchitectureBase.Paging;
using Models.Base.Resources;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ResidenceRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// The integer form below is passed wherever the API, the search model or a report filter
        /// expects a request type id.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ResidenceRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;

        public ResidenceRequestController(IApiWorkFlowService apiWfService)
        {
            _apiWFService = apiWfService;
            // Runs before any action, so every later call on the service carries the residence
            // request type in its header.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOAuthorizationActionFilterBefore]
        [Audit]
        public async Task<ActionResult> Index()
        {
            var webApi = await _apiWFService.GetResidenseTypesAndRequestType(RequestTypeInt);

            // Only a missing wrapper counts as failure here; a returned wrapper's Response is read
            // straight away.
            if (webApi == null) return View(ApiResponseFailure);
            var apiModel = webApi.Response;

            ViewBag.ResidenceTypeList = apiModel.ResidenceTypesNavigation;
            ViewBag.RequestTypeRepoPrint = apiModel.RequestPrint;

            return View();
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> ResidenceRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so the grid is limited to the
            // current user's residence requests whatever the client posted.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var webApi = await _apiWFService.GetSearchResidenceRequest(searchModel);

            var data = webApi.Response;
            // A null page from the API becomes an empty page, so the grid shows no rows.
            if (data == null)
                data = new PagingResult<ResidenceRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(data), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> EmployeeResidence_Read([DataSourceRequest] DataSourceRequest request, SearchEmployeeResidenceModel search)
        {
            var webApi = await _apiWFService.SearchEmployeeResidence(search);
            var data = webApi.Response;
            if (data == null)
                data = new List<ApiResidenceRequestViewModel>();

            // Unlike ResidenceRequest_Read, which pages inside the API, this gets the whole list
            // and lets Kendo page, sort and filter it in memory.
            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(int id, bool isGroup)
        {
            // Created before the try, so the view still gets a blank model if the lookup call
            // throws; an exception leaves whatever ViewBag and TempData entries were already set.
            var model = new ResidenceRequestViewModel();
            try
            {
                var webApi = await _apiWFService.GetResidencyFeesNationalitiesEstablishmentModel();
                var apiModel = webApi.Response;

                // The fee list goes through TempData rather than the model, so the view reads it
                // from there.
                TempData["TypeResidencyFees"] = apiModel.ResidenceTypesNavigation;
                model = new ResidenceRequestViewModel()
                {
                    ResidenceTypeCode = id,
                    ResidenceExpireDate = DateTime.Now,
                    IsGroup = isGroup
                };
                ViewBag.Nationalities = apiModel.NationalityNavigation;
                ViewBag.EstablishmentList = apiModel.EstablishmentNavigation;
            }
            catch (Exception)
            {

            }
            return View(model);
        }

        [Audit]
        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Save(ResidenceRequestViewModel viewModel)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            var message = string.Empty;

            var success = true;
            var anyException = false;
            int savedRequestCount = 0;

            WebApiResponse<MasterRequestPostResponseModel> response = new WebApiResponse<MasterRequestPostResponseModel>();

            // One random number in 1..2147483646 (Next excludes the upper bound) is shared by
            // every row of this post so the API can tie a group together; non-group posts send
            // null.
            int? groupNo = null;
            if (viewModel.IsGroup)
            {
                Random rnd = new Random();
                groupNo = rnd.Next(1, int.MaxValue);
            }

            // One-based position of the current employee; checkIsLast marks the final one, e.g.
            // with 3 employees LastLoop is true only on the third pass.
            int requestNo = 1;

            int count = viewModel.EmployeeResidences.Count;
            foreach (var emp in viewModel.EmployeeResidences)
            {
                var checkIsLast = requestNo == count;

                // Each employee's track is looked up separately, because the workflow track
                // depends on the employee as well as the residence type.
                var webApiForEmp = await _apiWFService.GetOtherEmployeeTrackFromOtherEmp(emp.EmployeeCode, RequestTypeInt, viewModel.ResidenceTypeCode, false);

                var apiEmployeeTrack = webApiForEmp.Response.EmployeeTrackDto;
                // With no track DTO, an empty model leaves TrackId null, so TrackCode becomes 0
                // and the row is skipped below.
                if (apiEmployeeTrack == null)
                    apiEmployeeTrack = new ApiEmployeeTrackModel();


                var apiModel = new ApiMasterRequestsModel()
                {
                    MasterRequestCode = null,
                    MainType = (byte)RequestApprovalStatus.Pending,
                    DepartmentApproval = (byte)RequestApprovalStatus.Pending,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = clientDateTime,
                    CreationDateHijri = clientDateTime.ConvertDateToHijri(),
                    RequestDate = clientDateTime,
                    RequestDateHijri = clientDateTime.ConvertDateToHijri(),
                    EmployeeCode = emp.EmployeeCode,
                    Notes = emp.Notes,
                    WfMasterRequestsFiles = emp.RequestsFilesx,
                    TrackCode = apiEmployeeTrack.TrackId ?? 0,


                    ResidenceRequestNavigations = new ApiResidenceRequestViewModel()
                    {
                        ResidenceTypeCode = viewModel.ResidenceTypeCode,
                        ResidenceExpireDate = viewModel.ResidenceTypeCode == (int)ResidenceType.RenewResidence ? emp.ResidenceExpireDate : null,
                        Fee1 = emp.Fee1,
                        Fee2 = emp.Fee2,
                        Fee3 = emp.Fee3,
                        Fee4 = emp.Fee4,
                        Fee5 = emp.Fee5,
                        PaymentNo = emp.PaymentNo,
                        GroupName = viewModel.GroupName,
                        GroupNo = groupNo,
                        IsGroup = viewModel.IsGroup,
                        LastLoop = checkIsLast
                    },

                };
                // ModelState does not change inside the loop, so an invalid model returns on the
                // first pass before any request is saved.
                if (!ModelState.IsValid)
                {
                    return Json(new { status = false, message = GetModelError() });
                }

                // A missing track is not a save failure: it records the track message and sets
                // anyException, but success stays true.
                if (apiModel.TrackCode == 0)
                {
                    message = WFCommonRes.EmployeeTrackNotExist;
                    anyException = true;
                    continue;
                }

                if (apiModel.MasterRequestCode != null)
                {
                    response = await _apiWFService.EditResidenceRequest(apiModel, apiModel.MasterRequestCode);
                }
                else
                {
                    response = await _apiWFService.AddResidenceRequest(apiModel);
                }

                // Each employee ends up counted as saved, skipped or failed; a failed API call
                // clears success as well.
                if (response.IsSucceded)
                {
                    savedRequestCount++;
                }

                if (!response.IsSucceded)
                {
                    anyException = true;
                    success = false;
                }

                // Advances only for employees that reach a save call; an employee skipped for a
                // missing track does not advance it.
                requestNo++;
            }

            // Some rows saved and some skipped or failed: status is true, with the last API
            // message or the partial-success text.
            if (savedRequestCount > 0 & anyException)
            {
                return Json(new { status = true, message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.SaveSuccessWithErrorinSomeRows : response.Message });
            }

            // Nothing saved and at least one error: the track message wins when a row was skipped,
            // otherwise the last API message is shown.
            if (savedRequestCount == 0 & anyException)
            {
                return Json(new { status = false, message = string.IsNullOrEmpty(message) ? response.Message : message });
            }

            // Reached only when EmployeeResidences is empty, since every pass either saves, fails
            // or sets anyException.
            if (savedRequestCount == 0)
            {
                return Json(new { status = false, message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.GeneralError : response.Message });
            }

            if (success & anyException)
                message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows;


            // By this point every employee was saved with no error, so the hub is told to refresh
            // this request type.
            if (success)
                StartWorkFlowHub(RequestTypeEnum);

            // With message still empty here, the generic save-success text is returned.
            return Json(new { status = success, message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : response.Message });
        }

        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SaveOther(int? id, int? residenceType, bool isFromSign = false)
        {
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            // The fee list is put in TempData for the partial view, for both new and edited
            // requests.
            var webApiForFees = await _apiWFService.GetResidenseTypeFees();
            TempData["TypeResidencyFees"] = webApiForFees.Response;

            ApiMasterRequestsModel masterRequestViewModel;
            if (id != null)
            {
                // Edit path: loads the stored request, and SetFactoryBeforeEdit stamps it with the
                // current user, client time and language.
                var response = await _apiWFService.GetResidenceRequest(id.Value);
                masterRequestViewModel = response.Response;
                masterRequestViewModel.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, clientDateTime.ConvertDateToHijri(), CurrentLanguage);
            }
            else
            {
                // New path: the factory builds a request for the current user's own employee code.
                masterRequestViewModel = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode,
                    CurrentUser.EmployeeCode, clientDateTime, clientDateTime.ConvertDateToHijri());

                masterRequestViewModel.ResidenceRequestNavigations = new ApiResidenceRequestViewModel();
                masterRequestViewModel.ResidenceRequestNavigations.ResidenceTypeCode = residenceType ?? 0;

                // A missing employee code is sent as 0, and a missing residence type is also sent
                // as 0.
                var track = await _apiWFService.GetOtherEmployeeTrackFromOtherEmp(masterRequestViewModel.EmployeeCode ?? 0, RequestTypeInt, residenceType ?? 0, false);
                if (track.Response?.EmployeeTrackDto != null)
                {
                    masterRequestViewModel.TrackName = track.Response.EmployeeTrackDto.TrackName;
                    masterRequestViewModel.TrackCode = track.Response.EmployeeTrackDto.TrackId ?? 0;
                }
                // This early return skips the DisplayFromSig assignment, so the flag keeps the
                // value the factory left.
                if (CurrentUser.EmployeeCode == null)
                    return PartialView(masterRequestViewModel);
            }
            masterRequestViewModel.DisplayFromSig = isFromSign;
            return PartialView(masterRequestViewModel);
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> SaveOther(ApiMasterRequestsModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { status = false, message = GetModelError() });

            var message = string.Empty;
            // Request type and the any-time workflow permission are set on the server from the
            // controller constant and the user's rights, not taken from the posted form.
            model.RequestTypeCode = RequestTypeInt;
            model.ProvideWorkflowAtAnyTime = CheckAuthorization((int)SecurityOperations.ProvideWorkflowAtAnyTime);

            if (!ModelState.IsValid) return Json(new { status = false, message = GetModelError() });

            var masterRequestCode = model.MasterRequestCode;
            var hasMasterRequestCode = masterRequestCode.HasValue;

            // Marks the payload as coming from this single-request form rather than the bulk Save.
            model.ResidenceRequestNavigations.IsSaveOther = true;

            WebApiResponse<MasterRequestPostResponseModel> response;
            // A posted MasterRequestCode means the request already exists and is edited; otherwise
            // a new one is added.
            if (hasMasterRequestCode)
            {
                response = await _apiWFService.EditResidenceRequest(model, masterRequestCode);
            }
            else
            {
                response = await _apiWFService.AddResidenceRequest(model);
            }

            if (!response.IsSucceded)
                return Json(new { status = response.IsSucceded, message = response.Message });

            // message is still empty here, so a successful save shows the generic save-success
            // text.
            return Json(new
            {
                status = response.IsSucceded,
                message = string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveSuccess : response.Message
            });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            String message;
            try
            {
                var response = await _apiWFService.RemoveResidenceRequest(id);
                if (response.IsSucceded)
                {
                    status = true;
                    // The API's own message is preferred; the fixed delete texts are used only
                    // when it sends none.
                    message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.DeleteSuccess : response.Message;
                }
                else
                {
                    status = false;
                    message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.DeleteFailed : response.Message;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                // The exception is logged and the user sees only the generic error text.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, $"Delete Residence Request Error");
            }

            // Only a successful delete notifies the hub, so clients refresh just when data
            // changed.
            if (status)
                StartWorkFlowHub(RequestTypeEnum);

            return Json(new { status, message });
        }

        [HttpPost]
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            String message = string.Empty;

            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var apiRequest = new ApiMasterRequestsModel();
                // The factory fills the cancel payload with the request id, the cancelling user
                // and the client time in both calendars.
                apiRequest.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, clientDateTime.ConvertDateToHijri());


                var response = await _apiWFService.CancelRequest(apiRequest);
                if (response.IsSucceded)
                {
                    // A successful cancel always shows this fixed text and ignores the API's
                    // message; an unsuccessful reply without an exception leaves status false and
                    // the message empty.
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, $"Cancel Residence Request Error");
            }

            if (status)
                StartWorkFlowHub(RequestTypeEnum);

            return Json(new { status, message });
        }

        public async Task<ActionResult> Details(int id)
        {
            var webApi = await _apiWFService.GetResidenceRequestDetails(id);

            var apiModel = webApi.Response;
            // Fees and signature files go through TempData and ViewBag, because the partial view
            // takes only the request model.
            TempData["TypeResidencyFees"] = webApi.Response.ResidencyFees;

            ViewBag.MasterRequestsSignatureFiles = webApi.Response.MasterRequestsSignatureFiles;

            return PartialView(apiModel);
        }

        [HttpGet]
        public async Task<ActionResult> ChangePaymentNo(int id)
        {

            // Loads the same details as Details, shown through this action's own partial view for
            // editing the payment number.
            var webApi = await _apiWFService.GetResidenceRequestDetails(id);

            var apiModel = webApi.Response;
            TempData["TypeResidencyFees"] = webApi.Response.ResidencyFees;
            ViewBag.MasterRequestsSignatureFiles = webApi.Response.MasterRequestsSignatureFiles;

            return PartialView(apiModel);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityOperations.WffrChangePaymentNo })]
        public async Task<ActionResult> ChangePaymentNo(int requestId, string paymentNo)
        {
            bool status = false;
            string message = string.Empty;
            try
            {
                var response = await _apiWFService.ChangeResidenceRequestPaymentNo(requestId, paymentNo);
                if (response.IsSucceded)
                {
                    message = ValidationMessageRes.SaveSuccess;
                    status = true;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, $"Change Payment No Residence Request Error");
            }

            return Json(new { status, message });
        }

        /// <summary>
        /// Returns the employee's workflow track plus display fields, so the form can fill them in
        /// after an employee is picked.
        /// </summary>
        public async Task<JsonResult> GetOtherEmployeeTrack(int employeeCode, int residenceTypeCode)
        {
            var response = await _apiWFService.GetOtherEmployeeTrackFromOtherEmp(employeeCode, RequestTypeInt, residenceTypeCode, false);
            var track = response.Response.EmployeeTrackDto;
            var employeeInfo = response.Response.EmployeeInfo;

            return
                Json(
                    new
                    {
                        trackCode = track.TrackId,
                        trackName = track.TrackName,
                        positionName = employeeInfo.PositionName,
                        hiringDate = employeeInfo.HiringDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                        hiringDateHijri = employeeInfo.HiringDateHijri,
                        nationalityName = employeeInfo.NationalityName,
                        divisionCodeText = employeeInfo.DivisionCode
                    }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult ResidenceEmployeesReport(RequestSearch searchModel)
        {
            var requestFilter = GetFilterWfReport(searchModel);
            // The request-type clause is added to the shared workflow report filter, so the report
            // lists only residence requests.
            ViewBag.Filter = requestFilter + $"and RequestTypeId = {RequestTypeInt}";

            // AJAX calls get the report as a partial view, and normal navigation gets the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView("EmployeesReport", searchModel);

            return View("EmployeesReport", searchModel);
        }

        public ActionResult ResidenceEmployeesByRequestReport(int masterRequestCode)
        {
            // Filter on one request, built from the int, e.g. 15 gives " where
            // [WF_MasterRequests].MasterRequestCode =15".
            ViewBag.Filter = " where [WF_MasterRequests].MasterRequestCode =" + masterRequestCode.ToString();
            if (Request.IsAjaxRequest())
            {
                return PartialView("Report");
            }
            return View("Report");
        }
    }
}
