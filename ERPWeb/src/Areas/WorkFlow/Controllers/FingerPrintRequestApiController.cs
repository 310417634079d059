/*
 * Serves the fingerprint request pages of the workflow area: a grid search, details, an add/edit
 * form, saving, deleting, cancelling and an attendance-by-project check. Each action hands its
 * work to the injected workflow API service, whose integration manager gets its header data in the
 * constructor, before any action runs. The search maps grid paging and the screen's date filters
 * onto the search model. The form is refused when the current period start, built from a config
 * day and the closing year and month, is later than the client's current time. Successful adds,
 * deletes and cancels call StartWorkFlowHub for the fingerprint request type.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class FingerPrintRequestApiController : WorkFlowBaseController
    {
        const RequestType RequestTypeEnum = RequestType.FingerPrintRequest;
        const int RequestTypeInt = 6;
        private readonly IApiWorkFlowService _apiWfService;
        public FingerPrintRequestApiController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;
            // Header data for every later service call from this controller is built here from
            // RequestTypeInt, so it has to stay in the constructor.
            _apiWfService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3078 })]
        public ActionResult Index()
        {
            return View();
        }
        [DALTATOAuthorizationActionFilterBefore]
        public async Task<ActionResult> FingerPrintRequest_Read([DataSourceRequest] DataSourceRequest request,
            RequestSearch searchModel)
        {
            // The user filter always comes from the signed-in user, so any SrchUserId the client
            // sends is overwritten.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The screen's Srch date fields are copied into the request-date and creation-date
            // range fields that travel with the search model to the service.
            searchModel.FromRequestDate = searchModel.SrchRequestFromDate;
            searchModel.ToRequestDate = searchModel.SrchRequestToDate;
            searchModel.FromCreationDate = searchModel.SrchFromDate;
            searchModel.ToCreationDate = searchModel.SrchToDate;
            PagingResult<FingerPrintRequestGridModel> list = (await _apiWfService.GetSearchFingerPrintRequest(searchModel)).Response;

            // A null response becomes an empty paging result, so the grid gets an empty data set.
            return Json(ConvertPagingResultToDataSourceResult(list ?? new PagingResult<FingerPrintRequestGridModel>()), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> Details(long id)
        {
            ApiFingerPrintRequestModel model = (await _apiWfService.GetFingerPrintRequestDetails(id)).Response;

            // Ajax callers get a partial view to embed in the page, and others get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3079, 3080 })]
        public async Task<ActionResult> Save(long? id, string gridName, string strFromSig)
        {
            // A missing strFromSig means false, and Convert.ToBoolean throws on text other than
            // true or false.
            bool fromSig = strFromSig == null ? false : Convert.ToBoolean(strFromSig);
            if (gridName == null)
            {
                // The grid name defaults to the workflow request grid and goes into TempData for
                // the next request.
                gridName = CommonHelper.GridNameWFRequest;
            }
            TempData["GridName"] = gridName;

            // With closing month 5 and a configured day of 20, the start is day 20 of month 5,
            // then moved back to day 20 of month 4; with a day of 1 it stays day 1 of month 5. A
            // day past the month's length makes the DateTime constructor throw.
            int startPeriodTransaction = Convert.ToInt32(CommonHelper.GetConfigParameter("WFStartPeriodTransaction").ConfigValue);
            var closingYearMonth = (await _apiWfService.GetClosingYearandMonth()).Response;
            DateTime startPeriodDate = new DateTime(closingYearMonth.ClosingYear, closingYearMonth.ClosingMonth, startPeriodTransaction);
            if (startPeriodTransaction > 1)
            {
                startPeriodDate = startPeriodDate.AddMonths(-1);
            }
            ViewBag.MonthStartDate = startPeriodDate;
            DateTime currentDateWithClientTime = GetClientDateTime(DateTime.UtcNow);
            // A period start later than the client's current time blocks the form, and the answer
            // is JSON even for non-Ajax requests.
            if (startPeriodDate > currentDateWithClientTime)
            {
                return Json(new g<bool, string>(false, FingerPrintRequestRes.MsgFingerPrintRequestNotAvailable), JsonRequestBehavior.AllowGet);
            }

            ApiFingerPrintRequestModel fingerPrintRequest = new ApiFingerPrintRequestModel();
            if (id.HasValue)
            {
                // The details response object itself becomes the form model, and its
                // TrackCodeNavigation is read without a null check.
                var retVal = (await _apiWfService.GetFingerPrintRequestDetails((long)id)).Response;
                fingerPrintRequest = retVal;
                fingerPrintRequest.TrackName = (CurrentLanguage == Languages.Arabic)
                                              ? retVal.TrackCodeNavigation.TrackName
                                              : retVal.TrackCodeNavigation.TrackNameEn;

                // The form is read-only when the request has any approval, its main type is not
                // zero, or another user created it.
                if (retVal.HaveAnyApproval || retVal.MainType != (byte)0 || retVal.RecordAddBy != CurrentUser.UserCode)
                {
                    fingerPrintRequest.CantEdit = true;
                }
            }
            else
            {
                // Formatting to HH:mm and parsing it back at RequestTime drops seconds from the
                // default request time.
                string time = currentDateWithClientTime.ToString("HH:mm");
                fingerPrintRequest = new ApiFingerPrintRequestModel();
                fingerPrintRequest.RequestDate = currentDateWithClientTime.Date;
                fingerPrintRequest.MainType = (byte)Models.WorkFlow.Enums.RequestMainCategory.Team;
                fingerPrintRequest.RequestDateHijri = currentDateWithClientTime.ConvertDateToHijri((int)Models.WorkFlow.Enums.RequestMainCategory.Team);
                fingerPrintRequest.DepartmentApproval = (byte)Models.WorkFlow.Enums.DepartmentApproval.WithApproval;
                fingerPrintRequest.RecordAddBy = CurrentUser.UserCode;
                fingerPrintRequest.RecordAddDate = currentDateWithClientTime;
                fingerPrintRequest.AddDateHijri = currentDateWithClientTime.ConvertDateToHijri((int)Models.WorkFlow.Enums.RequestMainCategory.Team);
                fingerPrintRequest.EmployeeId = CurrentUser.EmployeeCode.GetValueOrDefault();
                fingerPrintRequest.RequestTime = TimeSpan.Parse(time);

                // The track is looked up only when the user has an employee code; without one,
                // EmployeeId stays 0 and no track is set.
                if (CurrentUser.EmployeeCode != null)
                {
                    var setTrack = (await _apiWfService.GetEmployeeTrack(CurrentUser.EmployeeCode.GetValueOrDefault(),
                                                                         (byte)RequestTypeInt, false)).Response;
                    fingerPrintRequest.TrackName = (CurrentLanguage == Languages.Arabic)
                                                   ? setTrack.TrackName
                                                   : setTrack.TrackNameEn;
                    // A null TrackId becomes 0.
                    fingerPrintRequest.TrackCode = setTrack.TrackId.GetValueOrDefault();
                }
            }

            fingerPrintRequest.DisplayFromSig = fromSig;
            if (Request.IsAjaxRequest())
            {
                return PartialView(fingerPrintRequest);
            }
            return View(fingerPrintRequest);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3083 })]
        public async Task<ActionResult> Save(ApiFingerPrintRequestModel fingerPrintRequest)
        {
            bool bRet = false;
            string message = string.Empty;
            // isAdd is fixed before the service call, so the hub below reacts only to new
            // requests, not edits.
            bool isAdd = !fingerPrintRequest.FingerPrintRequestId.HasValue;
            WebApiResponse<ApiFingerPrintRequestModel> post = new WebApiResponse<ApiFingerPrintRequestModel>();
            // Unless both project attendance flags are true, the out time, area, project, unit and
            // task fields are cleared so they are not sent. ModelState was filled during binding,
            // so clearing them does not change the check below.
            if (!fingerPrintRequest.IsUserAttendanceByProject ||
                !fingerPrintRequest.IsAttendanceLinkedToProjectAndTasks)
            {
                fingerPrintRequest.OutFingerPrintTime = null;
                fingerPrintRequest.FingerAreaCode = null;
                fingerPrintRequest.FingerAreaProjectsCode = null;
                fingerPrintRequest.FingerAreaUnitsCodeLst = null;
                fingerPrintRequest.PositionTasksCodeLst = null;
            }
            if (!ModelState.IsValid)
            {
                return Json(new g<bool, string>(false, GetModelError()));
            }
            // A present id means an edit of that request, and a missing one means an add.
            if (fingerPrintRequest.FingerPrintRequestId.HasValue)
            {
                post = await _apiWfService.EditFingerPrintRequest(fingerPrintRequest, fingerPrintRequest.FingerPrintRequestId);
                bRet = post.IsSucceded;
                message = post.Message;
            }
            else
            {
                post = await _apiWfService.AddFingerPrintRequest(fingerPrintRequest);
                bRet = post.IsSucceded;
                message = post.Message;
            }

            if (bRet && isAdd)
            {
                StartWorkFlowHub(RequestType.FingerPrintRequest);
            }

            if (bRet)
            {
                // A non-empty service message is shown, and the resource's default success or
                // failure text is used only when it is empty.
                return Json(new g<bool, string>(true, !string.IsNullOrEmpty(message) ? post.Message : ValidationMessageRes.SaveSuccess));
            }
            return Json(new g<bool, string>(false, !string.IsNullOrEmpty(message) ? post.Message : ValidationMessageRes.SaveFailed));
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3081 })]
        public async Task<ActionResult> Delete(long id)
        {
            var ret = false;
            var retStr = "";
            try
            {
                // A failed removal and a thrown exception both end as a failure, but only the
                // exception is logged, and its text stays out of the reply.
                if ((await _apiWfService.RemoveFingerPrintRequest(id)).IsSucceded)
                {
                    ret = true;
                    retStr = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    ret = false;
                    retStr = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                ret = false;
                retStr = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Fingerprint Request Error");
            }
            // The hub is called only after a removal that succeeded.
            if (ret)
            {
                StartWorkFlowHub(RequestType.FingerPrintRequest);
            }
            return Json(new g<bool, string>(ret, retStr));
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3082 })]
        public async Task<ActionResult> Cancel(long id)
        {
            bool ret;
            var retStr = string.Empty;
            DateTime currentDateWithClientTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var serviceResponse = await _apiWfService.CancelFingerPrintRequest(id);

                if (serviceResponse.IsSucceded)
                {
                    ret = true;
                    // Success shows a fixed resource message, while a failure passes the service's
                    // own message through, which may be empty.
                    retStr = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                }
                else
                {
                    ret = false;
                    retStr = serviceResponse.Message;
                }
            }
            catch (Exception ex)
            {
                ret = false;
                retStr = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Fingerprint Request Error");
            }
            if (ret)
            {
                StartWorkFlowHub(RequestType.FingerPrintRequest);
            }
            return Json(new g<bool, string>(ret, retStr));
        }

        public async Task<ActionResult> CheckIsUserAttendanceByProject(int employeeCode)
        {
            var employeeDetails = await _apiWfService.CheckIsUserAttendanceByProject(employeeCode);
            // A failed check hands the service's message and status code to ResponseFailedMessage;
            // success returns the service response as JSON over GET.
            if (!employeeDetails.IsSucceded)
                return ResponseFailedMessage<WFCommonRes>(employeeDetails.Message,employeeDetails.StatusCode);

            return Json(employeeDetails.Response, JsonRequestBehavior.AllowGet);
        }


    }

}
