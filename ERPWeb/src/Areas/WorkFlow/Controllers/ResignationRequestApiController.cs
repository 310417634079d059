/*
 * Serves the resignation-request screens of the workflow area by passing each action on to the API
 * workflow service and turning its responses into views or JSON. The constructor stamps the
 * service's integration manager with a header built from the resignation request type before any
 * action runs. Index and the grid read action list requests, the GET Save builds a new or existing
 * request for the form, and the POST Save, Delete and Cancel change it. After a successful add,
 * delete or cancel, StartWorkFlowHub is called with the resignation request type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ResignationRequestApiController : WorkFlowBaseController
    {
        /// <summary>
        /// Request type of this controller; its integer form below is what the service calls and
        /// the integration header take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ResignationRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWfService;

        public ResignationRequestApiController(IApiWorkFlowService apiWfService, IntegrationManager integrationManager)
        {
            _apiWfService = apiWfService;
            // The header is set once per controller instance, so every later service call from
            // this controller goes out tagged with the resignation request type number.
            _apiWfService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3101 })]
        public async Task<ActionResult> Index()
        {
            // Only a null wrapper sends the failure view; a wrapper with a null Response still
            // reaches the ViewBag assignment.
            var typePrintRequestType = await _apiWfService.GetRequestTypePrint(RequestTypeInt);

            if (typePrintRequestType == null)
            {
                return View(ApiResponseFailure);
            }

            ViewBag.RequestTypeRepoPrint = typePrintRequestType.Response;

            return View();
        }



        public async Task<ActionResult> ResignationRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The search is forced to the current user's code, replacing whatever user id the
            // client sent, and the Srch date range is copied into the request-date fields the
            // service filters on.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            // Kendo grid paging, sorting and filtering become the service's paging request, and
            // the paging result is turned back into a DataSourceResult below.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var searchResult = (await _apiWfService.GetSearchResignationRequest(searchModel));

            var result = this.ConvertPagingResultToDataSourceResult(searchResult.Response);

            // AllowGet is needed because the grid reads this action with a GET request.
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3102, 3103 })]
        public async Task<ActionResult> Save(int? id)
        {
            // Client-local time derived from UTC; it feeds every date stamp and Hijri date this
            // action sets.
            var nowDateTime = GetClientDateTime(DateTime.UtcNow);

            ApiResignationRequestModel model;
            if (id != null)
            {
                // Edit path: the stored request is loaded and stamped with the current user and
                // time as its modifier.
                model = (await _apiWfService.GetResignationRequestDetails(id.Value)).Response;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = nowDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(nowDateTime);
                // Arabic users see TrackName, any other language sees TrackNameEn; TrackCode falls
                // back to 0 when TrackId is null.
                model.TrackName = CurrentLanguage == Languages.Arabic ? model.TrackCodeNavigation.TrackName : model.TrackCodeNavigation.TrackNameEn;
                model.TrackCode = model.TrackCodeNavigation.TrackId.GetValueOrDefault();
                // The form is locked when any approval exists, MainType is not 0, or someone other
                // than the creator opens it; for example a request created by one user and opened
                // by another gets CantEdit even with no approvals.
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                {
                    model.CantEdit = true;
                }

            }
            else
            {
                // New request: all status fields start at 0 and every date is now; EmployeeCode
                // becomes 0 when the user has no employee code.
                model = new ApiResignationRequestModel
                {
                    MainType = 0,
                    DepartmentApproval = 0,
                    DisclaimerDepartmentApproval = 0,
                    HRApproval = 0,

                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = nowDateTime,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(nowDateTime),
                    ResignationDate = nowDateTime,
                    ResignationDateHijri = DateUtilities.ConvertDateToHijri(nowDateTime),
                    PostingDate = nowDateTime,
                    PostingDateHijri = DateUtilities.ConvertDateToHijri(nowDateTime),
                    EmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault(),
                };
                // Track lookups run only for users with an employee code; for others no track is
                // set and ViewBag.AddDisclaimerRequest is never assigned.
                if (CurrentUser.EmployeeCode != null)
                {
                    var track =
                        (await _apiWfService.GetEmployeeTrack((int)CurrentUser.EmployeeCode, RequestTypeInt, false))
                        .Response;
                    if (track != null)
                    {
                        model.TrackName = CurrentLanguage == Languages.Arabic ? track.TrackName : track.TrackNameEn;
                        model.TrackCode = track.TrackId.GetValueOrDefault();
                    }

                    // Any config value other than 101 enables the option, so 100 gives true and
                    // 101 gives false.
                    bool addDisclaimerRequest = !(Convert.ToInt32(CommonHelper.GetConfigParameter("WFResignationAddDisclaimerRequest").ConfigValue) == 101); // 101 means user can't select 'Disclaimation request'
                    ViewBag.AddDisclaimerRequest = addDisclaimerRequest;

                    // ViewBag is dynamic, so the comparison with true is evaluated at run time.
                    if (ViewBag.AddDisclaimerRequest == true)
                    {
                        var trackDisclaimerRequest =
                           (await _apiWfService.GetEmployeeTrack((int)CurrentUser.EmployeeCode, (int)RequestType.DisclaimerRequest, false))
                           .Response;
                        if (trackDisclaimerRequest != null)
                        {
                            // The disclaimer track is looked up with the DisclaimerRequest type,
                            // separately from the resignation track.
                            model.DisclaimerTrackCode = trackDisclaimerRequest.TrackId.GetValueOrDefault();
                        }
                    }

                }
            }


            // Terms-and-conditions file names are loaded for both new and existing requests.
            var termsAndConditionsConfig = (await _apiWfService.GetByIdWithGroups((int)RequestType.ResignationRequest)).Response;
            model.TermsAndConditionsFileNameAr = termsAndConditionsConfig.TermsAndConditionsFileNameAr ?? null;
            model.TermsAndConditionsFileNameEn = termsAndConditionsConfig.TermsAndConditionsFileNameEn ?? null;

            var employees = await _apiWfService.GetEmployeesByUserPrivilege();
            // A null employee list is replaced by an empty one so the view can always enumerate
            // it.
            ViewBag.EmployeesByUserPrivileges = employees.Response != null ? employees.Response : new List<EmployeeLookupModel>();

            // Ajax callers get the form as a partial for a popup; others get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3105 })]
        public async Task<ActionResult> Save(ApiResignationRequestModel model)
        {

            // An invalid model returns the first model errors as JSON without calling the service.
            if (!ModelState.IsValid)
            {
                return Json(new { OperationStatus = false, ReturnedMessage = GetModelError() });
            }
            string returnedMessage = string.Empty;
            bool operationStatus;
            var employeeList = new List<EmployeeModel>();
            // A null ResignationRequestCode means a new request; any code means an edit of that
            // record.
            bool isAdd = (model.ResignationRequestCode == null);

            WebApiResponse<ApiResignationRequestModel> response;
            if (isAdd)
            {
                response = await _apiWfService.AddResignationRequest(model);
            }
            else
            {
                response = await _apiWfService.EditResignationRequest(model, model.ResignationRequestCode);
            }
            // The service message is kept on both success and failure; an empty one is replaced
            // with a generic resource text below.
            if (response.IsSucceded)
            {
                operationStatus = true;
                returnedMessage = response.Message;
            }
            else
            {
                operationStatus = false;
                returnedMessage = response.Message;
            }
            // The workflow hub is started only for a successful add, not for an edit.
            if (operationStatus && isAdd)
            {
                StartWorkFlowHub(RequestType.ResignationRequest);
            }
            if (operationStatus == true)
                return Json(new
                {
                    OperationStatus = true,
                    ReturnedMessage = string.IsNullOrEmpty(returnedMessage) ? Models.Base.Resources.ValidationMessageRes.SaveSuccess : returnedMessage
                });

            else if (operationStatus == false)
                return Json(new
                {
                    OperationStatus = false,
                    ReturnedMessage = string.IsNullOrEmpty(returnedMessage) ? Models.Base.Resources.ValidationMessageRes.SaveFailed : returnedMessage
                });


            return Json(new { OperationStatus = operationStatus, ReturnedMessage = returnedMessage });
        }



        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3104 })]
        public async Task<ActionResult> Delete(int id)
        {
            // Any exception from the service is logged as Fatal and turned into a GeneralError
            // reply with a false status.
            bool deleteStatus = false;
            string message;
            try
            {
                var response = await _apiWfService.RemoveResignationRequest(id);
                deleteStatus = response.IsSucceded;
                // The reply text comes from fixed resources, not from the service message.
                message = response.IsSucceded ? Models.Base.Resources.ValidationMessageRes.DeleteSuccess : Models.Base.Resources.ValidationMessageRes.DeleteFailed;
            }
            catch (Exception exp)
            {
                deleteStatus = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Fatal, "Delete Resignation Request Error");
            }
            // The hub is started only after a successful delete.
            if (deleteStatus)
            {
                StartWorkFlowHub(RequestType.ResignationRequest);
            }

            return Json(new { OperationStatus = deleteStatus, ReturnedMessage = message });

        }
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3106 })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool operationStatus;
            string returnedMessage = string.Empty;

            var updateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                List<int> employeeIdList = new List<int>();
                var employeeList = new List<EmployeeModel>();
                // Cancellation is done by the service; the reply uses resignation-specific success
                // or failure texts.
                var result = await _apiWfService.CancelResignationRequest(id);
                var ResignationRequest = result.Response;

                if (result.IsSucceded)
                {
                    operationStatus = true;
                    returnedMessage = Models.WorkFlow.Resources.ResignationRequestRes.CancelResignationSuccess;
                }
                else
                {
                    operationStatus = false;
                    returnedMessage = Models.WorkFlow.Resources.ResignationRequestRes.CancelResignationFailed;
                }
            }
            catch (Exception exp)
            {
                // A thrown exception is logged as Fatal and reported as a general error, and the
                // hub is not started.
                operationStatus = false;
                returnedMessage = Models.Base.Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Fatal, "Cancel Resignation Request Error");
            }

            if (operationStatus)
            {
                StartWorkFlowHub(RequestType.ResignationRequest);
            }
            return Json(new { OperationStatus = operationStatus, ReturnedMessage = returnedMessage });
        }


        public async Task<ActionResult> ResignationRequestSignatures(int id)
        {
            // Signatures of one request, shown as a partial for Ajax calls or as a full page.
            var result = await _apiWfService.GetResignationRequestSignatures(id);
            var signatures = result.Response;
            if (Request.IsAjaxRequest())
            {
                return PartialView(signatures);
            }
            return View(signatures);
        }

        public async Task<ActionResult> Details(int id)
        {
            var resignationRequestDetails = await _apiWfService.GetResignationRequestDetails(id);

            var model = resignationRequestDetails.Response;

            // Employee details are fetched for the request's employee, which may differ from the
            // current user.
            var employeeInfo = await _apiWfService.GetEmployeeInfo(model.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo.Response;
            // Disclaimer signature files are handed to the view apart from the model.
            ViewBag.DisclaimerSignFils = model.DisclaimerRequestSignatureFils;

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        public async Task<JsonResult> GetEmployeeVacationBalance(int employeeCode, DateTime requestDate, string requestDateHijri)
        {

            // The balance is looked up by employee and Gregorian date only; AllowGet lets the form
            // fetch it by GET.
            var response = (await _apiWfService.GetEmployeeBalance(employeeCode, requestDate)).Response;

            return Json(response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Only passes the id and status to the Report view through ViewBag; no service call is
        /// made here.
        /// </summary>
        public ActionResult ReportResignationRequestDetails(long id, int status)
        {
            ViewBag.ResignationRequestId = id;
            ViewBag.Status = status;

            if (Request.IsAjaxRequest())
            {
                return PartialView("Report");
            }
            return View("Report");
        }



    }
}
